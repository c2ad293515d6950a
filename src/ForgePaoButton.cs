/*
 * Button that opens the cannon forging window and shows the sprite of the player's highest
 * permanent cannon. It destroys itself once the player's maximum cannon multiple reaches the last
 * forging config entry.
 */
using UnityEngine;
using Demo.Buyu.Model;
using Demo.Common.View;
using Demo.Common.Model;

public class ForgePaoButton : MonoBehaviour {
    public UISprite spritePao;
    public GameObject buttonJieSuo;

    int maxBeishu;

    int mFrame = 0;

    void Start() {
        maxBeishu = Window_ForgePao.ForgePaoConfig[Window_ForgePao.ForgePaoConfig.Count - 1].Multiple;
        spritePao.spriteName = "base_" + UserCannons.getMaxLevelForeverCannonId();

        UIEventListener.Get(buttonJieSuo).onClick = OnForgePaoPanel;
    }

    void Update() {
        // The check runs every tenth frame, and only once role data exists.
        if (mFrame++ % 10 == 0) {
            if (User.Role != null) {
                if (UserInfo.MyCurrentMaxPaoBeishu >= maxBeishu) {
                    Destroy(gameObject);
                }
            }
        }
    }

    private void OnForgePaoPanel(GameObject go ) {
        Window_ForgePao.show();
    }
}
