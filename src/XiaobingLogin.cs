/*
 * Login screen wiring: the login button hands this component to PCSdk.Login, the close button
 * quits through Demo.Main.ApplicationQuit, and the third button's handler does nothing.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using SdkConnect;

public class XiaobingLogin : MonoBehaviour
{
    public GameObject buttonLogin;
    public GameObject buttonClose;
    public GameObject buttonXieyi;
	
    void Start()
    {
        UIEventListener.Get(buttonLogin).onClick = onLogin;
        UIEventListener.Get(buttonClose).onClick = onClose;
        UIEventListener.Get(buttonXieyi).onClick = onXieyi;
    }

 
    void onLogin(GameObject button)
    {
        PCSdk.Login(gameObject.GetComponent<XiaobingLogin>());
    }

    void onClose(GameObject button)
    {
        Demo.Main.ApplicationQuit(null);
    }

    void onXieyi(GameObject button)
    {
    }
}
