// Stand-in for the UniWebView plug-in (a native web view laid over the game): the component that
// loads a page and shows it inside the given margins. There is no browser engine here: Load keeps
// the url and writes it to the console (as Application.OpenURL does), Show does nothing.
using System;
using UnityEngine;

public struct UniWebViewEdgeInsets
{
    public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
    {
    }
}

public class UniWebView : MonoBehaviour
{
    public string url { get; set; }
    public UniWebViewEdgeInsets insets { get; set; }

    public void Load()
    {
        Console.WriteLine("UniWebView.Load: " + url);
    }

    public void Load(string url)
    {
        this.url = url;
        Load();
    }

    public void Show()
    {
    }
}
