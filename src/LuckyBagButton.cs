/*
 * Shows the lucky bag entry button while Window_bydjsLuckyBagPanel.isShow is true and counts down
 * the time left until allowBuyTime on its timer label; clicking the button opens that panel.
 */
using UnityEngine;
using System;

public class LuckyBagButton : MonoBehaviour
{
    public static GameObject instance = null;
    public GameObject ButtonLuckyBag;//LuckyBag入口按钮


    private bool showButtonLuckyBag;
    private int frame;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(ButtonLuckyBag).onClick = goTo;
        instance = gameObject;
        if (SdkConnect.SdkOthers.getCpsID() == 86)
        {
            gameObject.transform.localPosition = new Vector3(-724, 100f, 0.0f);
        }
    }
    void Update()
    {
        // SetActive is called only when the flag changes, not every frame.
        if (showButtonLuckyBag != Window_bydjsLuckyBagPanel.isShow)
        {
            showButtonLuckyBag = Window_bydjsLuckyBagPanel.isShow;
            ButtonLuckyBag.SetActive(showButtonLuckyBag);
        }
        frame = frame + 1;
        // The countdown label is refreshed on every 10th frame.
        if (frame % 10 == 0)
        {
            showLuckyBagTime();
        }
        
    }
    private void showLuckyBagTime()
    {
        if (Window_bydjsLuckyBagPanel.allowBuyTime > System.DateTime.Now.Ticks)
        {
            // DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds; 125
            // seconds displays as 2:05.
            int seconds = (int)Mathf.Max(0, (Window_bydjsLuckyBagPanel.allowBuyTime - System.DateTime.Now.Ticks) / (10 * 1000 * 1000));//秒单位
            ButtonLuckyBag.transform.Find("timer").GetComponent<UILabel>().text = (seconds / 60) + ":" + (seconds % 60).ToString().PadLeft(2, '0');
        }
        else
        {
            // Once the time has passed, the panel re-checks allowBuyTime and the label is left as
            // it is.
            Window_bydjsLuckyBagPanel.checkAllowBuyTime();
        }
    }

    public static GameObject GetOne()
    {
        return LuckyBagButton.instance;
    }

    void goTo(GameObject button)
    {
        Window_bydjsLuckyBagPanel.Show();
    }
}
