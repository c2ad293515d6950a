using UnityEngine;

/// <summary>
/// VIP level badge: the sprite "vip_" + level, plus the level number.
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
