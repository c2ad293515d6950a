using UnityEngine;

/// <summary>
/// VIP 等级标志: 图片 "vip_等级" 加等级数字.
/// </summary>
public class WidgetVip : MonoBehaviour
{
    public UISprite spriteVip;
    public UILabel labelVip;

    private int vipLv = 0;

    public void setVipLv(int lv)
    {
        vipLv = lv;
        if (spriteVip != null)
        {
            spriteVip.spriteName = "vip_" + lv;
        }
        if (labelVip != null)
        {
            labelVip.text = lv.ToString();
        }
    }
}
