using UnityEngine;

/// <summary>
/// 进度条: 当前值/总值, 前景按比例填充, 数字显示 "当前/总数". 总数默认 4 (一张桌子的座位数,
/// 选桌面板只给当前人数).
/// </summary>
public class Widget_JinDuTiao : MonoBehaviour
{
    public UISprite spriteJinDu;    //前景
    public UILabel labelJinDu;      //数字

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
    /// 0 到 1 的进度, 总数不大于 0 时为 0.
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
