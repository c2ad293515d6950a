/*
 * Shows the combine window, where items 16 and 17 are turned into item 15, using six of each per
 * result. RefreshInfo reads the current counts, shows each count in green or red depending on
 * whether six are held, and makes the submit button look and act enabled only when both counts are
 * enough. OnSubmit asks the server for as many results as the counts allow and starts the effect,
 * which the next RefreshInfo hides. show() and Close manage the single window held in the static
 * instance field.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;

public class Window_HeCheng : MonoBehaviour{
    public static GameObject instance = null;

    public GameObject SubmitBtn;
    public GameObject closeBtn;
    public UILabel suipianNumGreen;
    public UILabel hongshanhuNumGreen;
    public UILabel suipianNumRed;
    public UILabel hongshanhuNumRed;
    public UILabel duobaokaNum;
    public UISprite spriteSuiPian1;
    public UISprite spriteSuiPian2;
    public UISprite spriteHongShanHu1;
    public UISprite spriteHongShanHu2;
    public UISprite spriteDuoBaoKa;
    public UILabel labelTips;
    public GameObject xiaoguo;

    private const int hongshanhuNeed = 6;
    private const int suipianNeed = 6;

    /// <summary>
    /// Item ids used both to read counts from UserItems and to look up records in Items.
    /// </summary>
    private int DuoBaoKaId = 15;
    private int SuiPianId = 16;
    private int HongShanHuId = 17;
    
    void Start()
    {
        StartCoroutine(RefreshInfo());
        UIEventListener.Get(SubmitBtn).onClick = OnSubmit;
        UIEventListener.Get(closeBtn).onClick = Close;
    }

    public IEnumerator RefreshInfo(float delay = 0f, string reason = "")
    {
        // The optional delay and message let a caller refresh after a wait and show a toast first.
        // Even with a delay of 0, the update happens only after the yield.
        yield return new WaitForSeconds(delay);
        if (reason != "")
        {
            Demo.Common.View.MessageToast.Show(reason, Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
        }
        duobaokaNum.text= UserItems.GetCountById(DuoBaoKaId).ToString();
        suipianNumGreen.text = UserItems.GetCountById(SuiPianId).ToString(); 
        hongshanhuNumGreen.text = UserItems.GetCountById(HongShanHuId).ToString(); 

        // The green and red labels get the same number; only which one is active differs.
        suipianNumRed.text = UserItems.GetCountById(SuiPianId).ToString(); 
        hongshanhuNumRed.text = UserItems.GetCountById(HongShanHuId).ToString();

        // Sprite names are taken from the ID field of each item's record.
        spriteSuiPian1.spriteName = spriteSuiPian2.spriteName = Items.getItemById(SuiPianId).ID.ToString();
        spriteHongShanHu1.spriteName = spriteHongShanHu2.spriteName = Items.getItemById(HongShanHuId).ID.ToString();
        spriteDuoBaoKa.spriteName = Items.getItemById(DuoBaoKaId).ID.ToString();


        if (UserItems.GetCountById(SuiPianId) >= suipianNeed)
        {
            suipianNumGreen.gameObject.SetActive(true);
            suipianNumRed.gameObject.SetActive(false);
        }
        else
        {
            suipianNumGreen.gameObject.SetActive(false);
            suipianNumRed.gameObject.SetActive(true);
        }

        if (UserItems.GetCountById(HongShanHuId) >= hongshanhuNeed)
        {
            hongshanhuNumGreen.gameObject.SetActive(true);
            hongshanhuNumRed.gameObject.SetActive(false);
        }
        else
        {
            hongshanhuNumGreen.gameObject.SetActive(false);
            hongshanhuNumRed.gameObject.SetActive(true);
        }

        // When either count is short, the button is greyed and its collider center is moved 10000
        // units along each axis. This takes the hit area away from the button, so clicks no longer
        // reach OnSubmit.
        if (UserItems.GetCountById(HongShanHuId) >= hongshanhuNeed && UserItems.GetCountById(SuiPianId) >= suipianNeed)
        {
            labelTips.text = "[408C0DFF]可合成[-]";
            labelTips.transform.Find("Sprite").gameObject.SetActive(true);
            SubmitBtn.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
            SubmitBtn.GetComponent<BoxCollider>().center = Vector3.zero;
        }
        else
        {
            labelTips.text = "[3A85C8FF]道具不足[-]";
            labelTips.transform.Find("Sprite").gameObject.SetActive(false);
            SubmitBtn.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
            SubmitBtn.GetComponent<BoxCollider>().center = Vector3.one * 10000;
        }

        // Hides the effect that OnSubmit turned on.
        xiaoguo.SetActive(false);
    }

    public static Window_HeCheng GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        else
        {
            return instance.GetComponent<Window_HeCheng>();
        }
    }
    public static void show()
    {
        if (instance == null)
        {
            GameObject obj = ResManager.getOne().Load(ResKey.Common_Window_HeChengPanel, "") as GameObject;
            instance = GameObject.Instantiate(obj);
            {
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }

        }
        // Depth and sortingOrder are reapplied even when the window already exists.
        instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;
    }
    public void OnSubmit(GameObject button)
    {
        int suipianCount = UserItems.GetCountById(SuiPianId);
        int hongshanhuCount = UserItems.GetCountById(HongShanHuId);

        // Each result uses six of each ingredient, so the count is the smaller of the two whole
        // quotients: 14 and 20 give min(2, 3) = 2, and any count below six gives 0.
        int heChengCount = Mathf.Min(suipianCount / suipianNeed, hongshanhuCount / hongshanhuNeed);
        hechengInfo sendInfo = new hechengInfo();
        sendInfo.targetCount = heChengCount;

        sendInfo.targetItemId = DuoBaoKaId;
                           
        {
            // The effect and sound start before the request is sent and do not wait for a reply.
            xiaoguo.SetActive(true);
            SoundCommon.PlayForgePao();
        }

        Demo.Common.Network.PackSender.Send_CMD_ITEM_HECHENG_REQ(sendInfo);

    }
    void Close(GameObject go)
    {
        // Clearing instance first lets show() create a new window later.
        instance = null;
        GameObject.Destroy(this.gameObject);
    }
}
