/*
 * Shows a rename window in one of two forms: content asks for a user name plus a password typed
 * twice, and content2 asks only for a nick. show builds the window once, then uses SDK queries to
 * pick the form, the tips row and whether the close button appears. The submit handlers validate
 * input, write it into the static request objects data or data2 and send them. The static setters
 * and getters let other code replace or read those same objects.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.Lib;

public class Window_ChangeNick : MonoBehaviour {
    /// <summary>
    /// The live window GameObject; both Close methods clear it, so show then instantiates a new
    /// one.
    /// </summary>
    public static GameObject instance = null;
    public GameObject SubmitBtn;
    public GameObject closeBtn;
    public GameObject tips;
    public GameObject InputUserName;
    public GameObject InputPWD;
    public GameObject InputPWD2;
    public GameObject content;  //content1
    public GameObject content2;
    public GameObject SubmitBtn2;
    public GameObject InputUserName2;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(SubmitBtn).onClick = this.OnSubmit;
        UIEventListener.Get(SubmitBtn2).onClick = this.OnSubmit2;
        UIEventListener.Get(closeBtn).onClick = this.Close;
	}

    /// <summary>
    /// go is the parent for a newly created window, with UI Root/Resolution used when it is null;
    /// go is ignored when the window already exists.
    /// </summary>
    public static void show(GameObject go=null)
    {
        if (instance == null)
        {
            GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_ChangeNickPanel, string.Empty) as GameObject;
            instance = GameObject.Instantiate(prefab) as GameObject;
            if (go == null)
            {
                go = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true);
            }
            instance.transform.parent = go.transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
        }
        instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;

        // These SDK checks run on every call, so a reused window also follows the current SDK
        // values.
        if (SdkConnect.SdkOthers.getsdkSP() == "vivo")
        {
            instance.GetComponent<Window_ChangeNick>().tips.SetActive(false);
        }
        else
        {
            instance.GetComponent<Window_ChangeNick>().tips.SetActive(true);
        }


        // Cps id 86 gets the nick-only form content2; any other id gets the user-name and password
        // form.
        if (SdkConnect.SdkOthers.getCpsID() == 86)
        {
            instance.GetComponent<Window_ChangeNick>().content.SetActive(false);
            instance.GetComponent<Window_ChangeNick>().content2.SetActive(true);
        }
        else
        {
            instance.GetComponent<Window_ChangeNick>().content.SetActive(true);
            instance.GetComponent<Window_ChangeNick>().content2.SetActive(false);
        }

        // Hides the close button when a rename is required; nothing in show turns it back on
        // later.
        if(SdkConnect.SdkOthers.isMustRename())
        {
            instance.GetComponent<Window_ChangeNick>().closeBtn.SetActive(false);
        }
    }

    //提交
    public void OnSubmit(GameObject button)
    {
        string username = this.InputUserName.GetComponent<UIInput>().value;
        string pwd = this.InputPWD.GetComponent<UIInput>().value;
        string pwd2 = this.InputPWD2.GetComponent<UIInput>().value;

        // Lengths count string chars: an 11-char name passes and a 12-char one fails; the password
        // must be 6 to 11 chars and match the confirmation.
        if (username.Length < 1 || username.Length > 11)
        {
            MessageToast.Show("用户名长度应该在1-11之间", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        if (pwd.Length < 6 || pwd.Length > 11)  //6  11
        {
            MessageToast.Show("密码长度应该在6-11之间", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        if (pwd != pwd2)
        {
            MessageToast.Show("两次输入密码不一样", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        // Written into the shared static data object, so getNickPSW afterwards returns these
        // values.
        data.nick = username;
        data.PSW = pwd;

         PackSender.SendChangeNick(data);
    }
    //只改昵称 提交
    public void OnSubmit2(GameObject button)
    {
        string username2 = this.InputUserName2.GetComponent<UIInput>().value;

        // Same 1 to 11 length rule as the full form, applied to the nick alone.
        if (username2.Length < 1 || username2.Length > 11)
        {
            MessageToast.Show("用户名长度应该在1-11之间", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        data2.nick = username2;

        PackSender.SendChangeNick(data2);
    }

    private void Close(GameObject go)
    {
        instance = null;
        Destroy(this.gameObject);
    }


    /// <summary>
    /// Request objects reused across submits; setNickPSW and setNickPSW2 replace them, and later
    /// submits fill the new objects.
    /// </summary>
    static SUpdate_Nick_PSW data=new SUpdate_Nick_PSW();
    static SUpdate_Nick data2 = new SUpdate_Nick();

    public static void setNickPSW(SUpdate_Nick_PSW dataTmp)
    {
        data = dataTmp;
    }
    public static SUpdate_Nick_PSW getNickPSW()
    {
        return data;
    }

    public static void setNickPSW2(SUpdate_Nick dataTmp)
    {
        data2 = dataTmp;
    }
    public static SUpdate_Nick getNickPSW2()
    {
        return data2;
    }

    /// <summary>
    /// Static close for callers without a component reference; does nothing when no window is open.
    /// </summary>
    public static void Close()
    {
        if (instance != null)
        {
            GameObject.Destroy(instance);
            instance = null;
        }
    }
}
