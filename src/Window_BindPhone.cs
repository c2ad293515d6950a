/*
 * Runs a phone-binding window that collects a phone number and a verification code, with the
 * single open window kept in a static field. onGetCode and onSubmit reject empty fields, append
 * the values as query parameters to URLs from WebViewConfig, and send an HTTP GET as a coroutine
 * on this component. The static callbacks parse the JSON reply and show its msg field. A
 * successful submit marks the role as bound, closes the window, refreshes the activities board and
 * requests fresh user info. A separate static flag records whether the CPS binding feature is on.
 */
using System;
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;
using LitJson;

/// <summary>
/// 绑定手机号
/// </summary>
public class Window_BindPhone : MonoBehaviour
{
    public UIInput inputPhoneNo;// 手机号输入框
    public UIInput inputVerifyCode;// 验证码输入框
    public GameObject buttonGetCode;// 获取验证码
    public GameObject buttonSubmit;// 提交验证码
    public UILabel labelButtonCountDown;// 获取验证码按钮标签
    public GameObject buttonClose; // 关闭

    /// <summary>
    /// Holds the window GameObject between show and onClose; show reuses it instead of
    /// instantiating again.
    /// </summary>
    public static GameObject instance = null;

    /// <summary>
    /// 是否开启绑定手机号(CPS功能)
    /// </summary>
    static bool CpsIsOpenBindPhone = false;

    void Start()
    {
        UIEventListener.Get(buttonGetCode).onClick = this.onGetCode;
        UIEventListener.Get(buttonSubmit).onClick = this.onSubmit;
        // The close button is optional on the prefab; without it the window closes only after a
        // successful submit.
        if (buttonClose != null)
        {
            UIEventListener.Get(buttonClose).onClick = this.onClose;
        }
    }

    /// <summary>
    /// 打开
    /// </summary>
    public static void show()
    {
        if (instance == null)
        {
            GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_bindPhone,string.Empty) as GameObject;
            instance = GameObject.Instantiate(prefab) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty,true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.transform.localScale = Vector3.one;
        }
        // Every show call, including on an already open window, takes a fresh depth from
        // PanelDepth.
        instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;
    }

    /// <summary>
    /// 获取验证码
    /// </summary>
    /// <param name="go">GameObject</param>
    private void onGetCode(GameObject go)
    {
        string phoneNo = inputPhoneNo.value;
        // Only an exactly empty string is rejected; any other text is sent as typed.
        if (phoneNo == string.Empty)
        {
            MessageToast.Show("手机号不能为空", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        string codeUri = WebViewConfig.getUrl((int)MyWebView.Type.getCode) + "&phone=" + phoneNo;

        // The coroutine belongs to this component, so Unity stops it if the window is destroyed
        // before the reply arrives, and the callback then never runs.
        StartCoroutine(NetUtil.HttpGet(codeUri, getCodeCallback));
    }

    /// <summary>
    /// 提交
    /// </summary>
    /// <param name="go">GameObject</param>
    private void onSubmit(GameObject go)
    {
        string phoneNo = inputPhoneNo.value;
        string code = inputVerifyCode.value;
        if (phoneNo == string.Empty)
        {
            MessageToast.Show("手机号不能为空", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        if (code == string.Empty)
        {
            MessageToast.Show("验证码不能为空", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        // Phone is checked before code, and only the first empty field gets a toast.
        string submitUri = WebViewConfig.getUrl((int)MyWebView.Type.submitCode) + "&phone=" + phoneNo + "&code=" + code;

        StartCoroutine(NetUtil.HttpGet(submitUri, submitCallback));
    }


    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="go"></param>
    void onClose(GameObject go)
    {
        // Clearing instance before Destroy lets the next show create a new window.
        instance = null;
        Destroy(transform.gameObject);
    }



    /// <summary>
    /// 获取验证码结果回调
    /// </summary>
    /// <param name="json"></param>
    static void getCodeCallback(string json)
    {
        try
        {
            // Any failure to parse the reply or read ret as an int is caught below and shown as a
            // generic failure toast.
            JsonData map = JsonMapper.ToObject(json);
            // ret 0 means success; both branches show the server's msg, turned into a string by
            // the empty-string prefix.
            if ((int)map["ret"] == 0)
            {
                MessageToast.Show("" + map["msg"], MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                MessageToast.Show("" + map["msg"], MessageToast.speed.normal, "[73BDEE]");
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(" e " + e.Message);
            MessageToast.Show("失败，请联系管理员", MessageToast.speed.normal, "[73BDEE]");
        }
    }

    /// <summary>
    /// 提交验证码结果回调
    /// </summary>
    /// <param name="json"></param>
    static void submitCallback(string json)
    {
        try
        {
            JsonData map = JsonMapper.ToObject(json);
            if ((int)map["ret"] == 0)
            {
                MessageToast.Show("" + map["msg"], MessageToast.speed.normal, "[73BDEE]");

                // On success, in order: the role is flagged as bound, the window is closed if
                // still open, the activities board is refreshed if it exists, and user info is
                // requested again.
                Demo.Common.Model.UserInfo.Role.isBindPhone = true;
                if (instance != null)
                {
                    instance.GetComponent<Window_BindPhone>().onClose(null);
                }

                if (Window_ActivitiesBoardPanel.GetOne() != null)
                {
                    Window_ActivitiesBoardPanel.GetOne().Refresh();
                }
                Demo.Common.Network.PackSender.GetUserInfo(true);
            }
            else
            {
                MessageToast.Show("" + map["msg"], MessageToast.speed.normal, "[73BDEE]");
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(" e " + e.Message);
            MessageToast.Show("失败，请联系管理员", MessageToast.speed.normal, "[73BDEE]");
        }
    }


    /// <summary>
    /// 是否开启绑定手机号(CPS功能)
    /// </summary>
    public static void setCpsIsOpenBindPhone(bool bo)
    {
        CpsIsOpenBindPhone = bo;
    }

    /// <summary>
    /// 是否开启绑定手机号(CPS功能)
    /// </summary>
    public static bool getCpsIsOpenBindPhone()
    {
        return CpsIsOpenBindPhone;
    }
}
