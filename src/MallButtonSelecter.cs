/*
 * Decides which of the mall, first-charge and everyday-mall buttons are active, from cached flags
 * and the ZhiSheng type read each frame.
 */
using UnityEngine;

public class MallButtonSelecter : MonoBehaviour {

    public GameObject buttonMall;
    public GameObject buttonShouChong;
    public GameObject buttonEverydayMall;

    private bool showMall;
    private bool showEverydayMall;
    private bool showShouChong = true;

    private int alterZhiShengType = 1;

    // Update is called once per frame
    void Update() {
        // The type is cached so the display methods compare against the latest value.
        if (Window_ZhiSheng.showZhiShengType() != alterZhiShengType)
        {
            alterZhiShengType = Window_ZhiSheng.showZhiShengType();
        }
    }

    /**
     * 优先级 每日超值豪礼 > 商城.因为只有不是领取了7000月卡才显示每日超值，而月卡每日赠送7000钻石
     **/
    void doShowEverydayMall() {
        // The everyday button appears only when the type is 0 and its flag is set. The mall button
        // is recomputed afterwards because it depends on the same flag.
        if (alterZhiShengType == 0 && showEverydayMall)
        {
            buttonEverydayMall.SetActive(true);
        }
        else {
            buttonEverydayMall.SetActive(false);
        }
        doShowMall();
    }

    void doShowMall()
    {
        // showShouChong starts true, so the mall button stays hidden until both the first-charge
        // and everyday flags are false.
        if (!showShouChong && !showEverydayMall)
        {
            buttonMall.SetActive(true);
        }
        else
        {
            buttonMall.SetActive(false);
        }
    }

}
