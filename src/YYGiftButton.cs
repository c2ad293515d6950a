/*
 * Shows the gift button only when the channel id is 86 and the server-reported status flag is set;
 * clicking it opens a fixed app link.
 */
using Demo.Common.View;
using Demo.Common.Controller;
using UnityEngine;
using Demo.Lib;

/// <summary>
/// 监听发包回复，缺一不可
/// </summary>
public class YYGiftButton : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		//按钮点击事件
		UIEventListener.Get(this.gameObject).onClick = goTo;

        if (SdkConnect.SdkOthers.getCpsID() == 86//YY渠道号
            &&
            Handle_CMD_YY_SPECIALICON_STATUS_REP.status)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
	}
	
    void goTo(GameObject button)
    {
		Application.OpenURL ("yy://pd-[sid=49&subid=2621945340]");
    }
}
