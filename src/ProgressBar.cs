/*
 * Shows download progress as a fill bar, a whole-number percent and sizes in thousands with two
 * decimals.
 */
using UnityEngine;
using Demo.Buyu.View;
using Demo.Common.View;

public class ProgressBar : MonoBehaviour {

    public GameObject progressBar;
    public GameObject buttonCancel;
    public GameObject labelSize;  // 3.00K/6.00K
    public GameObject labelPercent;   // 42%

    // Use this for initialization
    void Start()
    {
        progressBar.GetComponent<UISprite>().fillAmount = 0;
    }

    void OnCancel(GameObject button)
    {
		Demo.Lib.DebugLog.Info("---------------------cancel---------------------");
    }

    /// <summary>
    /// percent is a fraction: 0.425 shows 42, and 3000 of 6000 shows 3.00K/6.00K. Each call also
    /// takes the current shared panel depth again.
    /// </summary>
    public void UpdateProgress(float percent,float total,float downloaded)
    {
        labelPercent.GetComponent<UILabel>().text = ((int)(percent * 100)) + "";
        progressBar.GetComponent<UISprite>().fillAmount = percent;
        labelSize.GetComponent<UILabel>().text = (downloaded / 1000.0f).ToString("0.00") + "K/" + (total / 1000.0f).ToString("0.00") + "K";
        gameObject.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
        gameObject.GetComponent<UIPanel>().sortingOrder = 400;
    }
}
