using UnityEngine;

/// <summary>
/// Progress bar: current/total, the foreground filled by ratio, the label "current/total". The
/// total defaults to 4 (the seats of a table; the table panel only sets the current count).
/// </summary>
public class Widget_JinDuTiao : MonoBehaviour
{
    public UISprite spriteJinDu;    //foreground
    public UILabel labelJinDu;      //number

    private int curr = 0;
    private int total = 4;

    public void SetCurr(int value)
    {
        curr = value;
        Refresh();
    }

    public void SetTotal(int value)
    {
        total = value;
        Refresh();
    }

    /// <summary>
    /// Progress from 0 to 1, 0 when the total is 0 or less.
    /// </summary>
    public float GetProgress()
    {
        if (total <= 0)
        {
            return 0f;
        }
        return Mathf.Clamp01((float)curr / total);
    }

    private void Refresh()
    {
        if (spriteJinDu != null)
        {
            spriteJinDu.fillAmount = GetProgress();
        }
        if (labelJinDu != null)
        {
            labelJinDu.text = curr + "/" + total;
        }
    }
}
