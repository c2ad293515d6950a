/*
 * A conversion window that shows two counts from MoJingModel and lets the player exchange through
 * a server request. Show creates it once from a Resources prefab and fills the labels through
 * GetOne. Awake caches the child widgets and wires the buttons, and Update rewrites both labels
 * every frame while the static instance is set. The exchange button sends its requests only when
 * GetBaiJinDaoDanNum is above zero; otherwise it reveals the hint that Start hid.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;
public class Window_MoJingTransform : MonoBehaviour {

    private UILabel mLabel_MoJingNum;
    private UILabel mLabel_DaoDanNum;
    private GameObject mBtu_GuidedMissile;
    private GameObject mButtonClose;
    private GameObject mSprite_Hint;

	// Use this for initialization
    void Awake() 
    {
        mLabel_MoJingNum = Global.FindChild<UILabel>(transform, "Label_MoJingNum");
        // A zero or negative count is shown as "0", and SetInfo applies the same rule.
        if (Singleton<MoJingModel>.Instance.MoJingNum <= 0)
        {
            mLabel_MoJingNum.text = "0";
        }
        else
        {
            mLabel_MoJingNum.text = Singleton<MoJingModel>.Instance.MoJingNum.ToString();
        }
        mLabel_DaoDanNum = Global.FindChild<UILabel>(transform, "Label_DaoDanNum");
        mBtu_GuidedMissile = Global.FindChild(transform, "Btu_GuidedMissile");
        mButtonClose = Global.FindChild(transform, "ButtonClose");
        mSprite_Hint = Global.FindChild(transform, "Sprite_Hint");

        UIEventListener.Get(mButtonClose).onClick = OnClose;
        UIEventListener.Get(mBtu_GuidedMissile).onClick = OnBtuGuidedMissile;

        // Turns off auto fire in MousePos while the window is being set up.
        Demo.Buyu.View.MousePos.SetAutoFire(false);
    }

    void Start() 
    {
        mSprite_Hint.SetActive(false);
    }
       
    //显示此窗口
    public static GameObject instance = null;
    /// <summary>
    /// Returns null when no window exists, so any caller other than Show has to check the result.
    /// </summary>
    static public Window_MoJingTransform GetOne()
    {
         if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_MoJingTransform>();
    }
    public static void Show()
    {
        if (instance == null)
        {
            instance = Instantiate(Resources.Load("Activity/MoJingTransformPanel")) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        // Awake runs during Instantiate on an active prefab, so the labels are already cached when
        // SetInfo runs here.
        Window_MoJingTransform.GetOne().SetInfo();
    }

    /// <summary>
    /// Each frame both labels are refreshed from the model through SetInfo.
    /// </summary>
    void Update()
    {
        if (instance != null)
        {
            SetInfo();
        }
    }


    void SetInfo()
    {
        if (Singleton<MoJingModel>.Instance.MoJingNum <= 0)
        {
            mLabel_MoJingNum.text = "0"; 
        }
        else
        {
             mLabel_MoJingNum.text = Singleton<MoJingModel>.Instance.MoJingNum.ToString(); 
        }
        mLabel_DaoDanNum.text = Singleton<MoJingModel>.Instance.GetBaiJinDaoDanNum().ToString(); 
    }

    //关闭窗口
    public void OnClose(GameObject btu)
    {
        Object.Destroy(gameObject);
    }
    //转换
    public void OnBtuGuidedMissile(GameObject btu)
    {
        if (Singleton<MoJingModel>.Instance.GetBaiJinDaoDanNum() > 0)
        {
            // Two requests go out back to back: the exchange and a bag refresh. The SetInfo call
            // right after them reads the model as it stands, and Update keeps rewriting the labels
            // as the model changes.
            Demo.Buyu.Network.RequestSender.Send_EXCHANGE_LONGJING_REQUEST();
            Demo.Common.Network.PackSender.Send_CMD_GET_BAGITEM_REQ();
            SetInfo(); 
        }
        else
        { 
            mSprite_Hint.SetActive(true);
        }
    }
}
