// Stand-in for the UniWebView plug-in (a native web view laid over the game): the component that
// loads a page and shows it inside the given margins. There is no browser engine here: Load keeps
// the url and writes it to the console (as Application.OpenURL does), Show keeps the state.
using System;
using UnityEngine;

public struct UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
    {
        this.top = top;
        this.left = left;
        this.bottom = bottom;
        this.right = right;
    }
}

public class UniWebView : MonoBehaviour
{
    public string url { get; set; }
    public UniWebViewEdgeInsets insets { get; set; }
    public bool isShowing { get; private set; }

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
        isShowing = true;
    }
}
