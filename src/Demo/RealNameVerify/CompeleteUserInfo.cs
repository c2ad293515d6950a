/*
 * Real-name dialog. show instantiates the prefab once under the UI root with a fresh panel depth
 * and sorting order 400, and Start wires the verify and close buttons. On channel 86 the inputs
 * are hidden, the verify button moves 100 units right, and a click opens an external page.
 * Elsewhere a click checks the ID number and the name, sends them through RequestSender and closes
 * the dialog. The static instance prevents duplicates and is cleared in OnClose.
 */
using UnityEngine;
using SdkConnect;
using Demo.Common.View;
using Demo.Lib;
using SdkConnect;
using Demo.Lib;

namespace Demo.RealNameVerify
{
    public class CompeleteUserInfo : MonoBehaviour
    {
        public GameObject OnVerify;
        public GameObject buttonClose;

        public UIInput inputRealName;
        public UIInput inputIdCardNo;

        public static GameObject instance = null;

        // Use this for initialization
        void Start()
        {
            instance = gameObject;
            UIEventListener.Get(OnVerify).onClick = OnVerifyClick;
            UIEventListener.Get(buttonClose).onClick = OnClose;
            if (SdkOthers.getCpsID() == 86)
            {
                inputRealName.gameObject.SetActive(false);
                inputIdCardNo.gameObject.SetActive(false);
                OnVerify.transform.localPosition += new  Vector3(100, 0, 0);
        }
        }

        public void OnVerifyClick(GameObject go)
        {
            if (SdkOthers.getCpsID() == 86)
            {
                Application.OpenURL("http://fcm.duowan.com/user/index.do");
                // Returning here skips OnClose, so the dialog stays open after the page is opened.
                return;
            }
            else
            {
                string realName = inputRealName.GetComponent<UIInput>().value;
                string idCardNo = inputIdCardNo.GetComponent<UIInput>().value;

                // Failed checks show a toast and return, leaving the dialog open for correction;
                // the ID number is checked before the name.
                if (!CalcUtil.CheckIDCard18(idCardNo))
                {
                    MessageToast.Show("请输入正确的身份证号",
                                      MessageToast.speed.normal, "[73BDEE]");
                    return;
                }


                // Length counts UTF-16 characters, so a 2 to 8 character name passes and a 1 or 9
                // character name is rejected.
                if (realName.Length < 2 || realName.Length > 8)
                {
                    MessageToast.Show("请输入正确的姓名",
                                      MessageToast.speed.normal, "[73BDEE]");
                    return;
                }
                RequestSender.SendRealNameVerify(realName, idCardNo);
                Debug.LogError("RequestSender.SendRealNameVerify  ");
            }
            OnClose (null);
        }

        public  void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }

        public static CompeleteUserInfo GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<CompeleteUserInfo>();
            }
            else
            {
                return null;
            }
        }

        public static void show()
        {
            // Calls made while a dialog exists do nothing. instance is set here before Start runs,
            // and Start sets it again to the same object.
            if (instance == null)
            {            
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_CompeleteInfo) as GameObject;
                instance = Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles= Vector3.zero;
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
            }
        }

    }
}
