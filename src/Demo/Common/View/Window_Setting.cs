/*
 * Keeps the sound, music, texiao and zhenping switches and shows a single settings window for
 * changing them. Each switch is a static int where 2 means not read yet, 1 on and 0 off; the Get
 * methods load it from LocalStorage on first use and the Set methods write both the static and the
 * stored value, so the switches outlive the window. InitAllConfig turns all four on while its
 * marker key is not set and then applies the music volume. The window itself is built on demand in
 * instance and cleared again by OnClose.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common;
using Demo.Common.FriendAndChat;
using SdkConnect;

namespace Demo.Common.View {
        public class Window_Setting : MonoBehaviour {

          /// <summary>
          /// Music volume restored when music is turned back on: SetMusicSwith saves e.g. 0.3 here
          /// before muting the source to 0, and turning music on sets it back to 0.3.
          /// </summary>
          public static float lastSoundVolume = 0.3f;
          public static int isSoundOn = 2;
          public static int isMusicOn = 2;
          public static int isTexiaoOn = 2;
          public static int isZhenpingOn = 2;
          public static GameObject instance;
         
          public  GameObject ButtonExit;
          public  GameObject Buttonzhezhao;
          public  GameObject ButtonClose;

          public GameObject soundButton;
          public GameObject musicButton;

          public GameObject zhenpingButton;
          public GameObject texiaoButton;

          public GameObject phoneButton;
          public GameObject CustomerButton;

        void Start()
		{
			  UIEventListener.Get(ButtonExit).onClick = OnExit;
			  UIEventListener.Get(ButtonClose).onClick = OnClose;
			
               // These use += so handlers already on each listener stay attached, while the exit
               // and close buttons use = and replace theirs.
               UIEventListener.Get(soundButton).onClick +=  OnChangeSoundState;
               UIEventListener.Get(musicButton).onClick += OnChangeMusicState;
               UIEventListener.Get(zhenpingButton).onClick += OnChangeZhenpingState;
               UIEventListener.Get(texiaoButton).onClick += OnChangeTexiaoState;

               UIEventListener.Get(CustomerButton).onClick = CustomerButtonClick;

               
               // The switch visuals take the current values, which may trigger the first
               // LocalStorage read.
               musicButton.GetComponent<ControlButtonOnOff>().initSwith(GetMusicSwith());
               soundButton.GetComponent<ControlButtonOnOff>().initSwith(GetSoundSwith());
               zhenpingButton.GetComponent<ControlButtonOnOff>().initSwith(GetZhenpingSwith());
               texiaoButton.GetComponent<ControlButtonOnOff>().initSwith(GetTexiaoSwith());

               // In this mode the exit button is hidden and the customer button moves to x = 0 on
               // the same row.
               if (Main.IsBuyuGaming()) {
                    ButtonExit.SetActive(false);
                    CustomerButton.transform.localPosition =  new Vector3(0 , CustomerButton.transform.localPosition.y, CustomerButton.transform.localPosition.z);
               }
			   
		}

        /// <summary>
        /// Builds the window from its prefab under UI Root/Resolution only when none exists; every
        /// call, new or existing, raises it to a fresh PanelDepth depth and sorting order 400.
        /// </summary>
        public static void show()
        {
            if (instance == null)
            {
                GameObject prefab = (object)ResManager.getOne().Load(ResKey.Common_Window_SettingPanel_Window) as GameObject;

                instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.transform.localScale = Vector3.one;

            }

            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        void OnExit(GameObject button)
        {
            Window_Exit.show();
        }

        void OnClose(GameObject button)
        {
            // Clearing instance first lets the next show() build a new window.
            instance = null;
            Object.Destroy(this.gameObject);
        }

        void HelpButtonClick(GameObject button)
        {
            OnClose(button);
        }

        void PhoneButtonClick(GameObject button)
        {
            OnClose(button);
        }

        void CustomerButtonClick(GameObject button)
        {
            // The chat type is set before Show so the chat window opens as a service chat; this
            // window is then closed.
            Window_OnlineChat.currentChatType = OpenChatType.serviceChat;
            Window_FriendAndChat.Show(OpenType.onlineChat, true);
            OnClose(button);
        }

        void OnChangeSoundState(GameObject button)
        {
            // The new value is the opposite of the switch's m_bon as read at click time.
            bool state = button.GetComponent<ControlButtonOnOff>().m_bon;
            SetSoundSwith(!state);
        }

        void OnChangeMusicState(GameObject button)
        {
            bool state = button.GetComponent<ControlButtonOnOff>().m_bon;
            SetMusicSwith(!state);
        }

        void OnChangeZhenpingState(GameObject button)
        {
            bool state = button.GetComponent<ControlButtonOnOff>().m_bon;
            SetZhenpingSwith(!state);
        }

        void OnChangeTexiaoState(GameObject button)
        {
            bool state = button.GetComponent<ControlButtonOnOff>().m_bon;
            SetTexiaoSwith(!state);

        }

        public static void InitAllConfig()
        {
            // The defaults apply only while the marker is not 1; once it is stored, later runs
            // keep the saved choices.
            int hasTheKey = LocalStorage.GetInt("__ALL_CONFIG_IS_SET__");
            if (hasTheKey != 1)
            {
                
                SetMusicSwith(true);
                SetSoundSwith(true);
                SetTexiaoSwith(true);
                SetZhenpingSwith(true);

                LocalStorage.SetInt("__ALL_CONFIG_IS_SET__", 1);

            }

            UpdateMusicVolume();
        }



        public static void UpdateMusicVolume()
        {
            DebugLog.Info("isMusicOn"+isMusicOn);

            // Skipped when no BGMAudioSource is registered; otherwise volume is lastSoundVolume
            // when music is on and 0 when off.
            if (GOManager.getOne().Get("BGMAudioSource") != null)
            {
                GOManager.getOne().Get("BGMAudioSource").GetComponent<AudioSource>().volume = GetMusicSwith() ? lastSoundVolume : 0;
            }
            

        }


        public static void SetSoundSwith(bool isOn)
        {
            int s = isOn ? 1 : 0;
            isSoundOn = s;
            LocalStorage.SetInt("soundSwith", s);
            // NGUI's global sound volume becomes 1 or 0, so UI sounds are either fully on or fully
            // off.
            NGUITools.soundVolume = s;

        }

        public static void SetMusicSwith(bool isOn)
        {
            if (isOn)
            {
                GOManager.getOne().Get("BGMAudioSource").GetComponent<AudioSource>().volume = lastSoundVolume;
            }else{

                // Saving the volume before muting is what lets a later switch-on restore it.
                lastSoundVolume = GOManager.getOne().Get("BGMAudioSource").GetComponent<AudioSource>().volume;
                GOManager.getOne().Get("BGMAudioSource").GetComponent<AudioSource>().volume = 0f;
            }
            

            int s = isOn ? 1 : 0;

            isMusicOn = s;
            // isMusicOn is already 0 or 1 here, so UpdateMusicVolume applies the new state without
            // a storage read.
            UpdateMusicVolume();

            LocalStorage.SetInt("musicSwith", s);

            
        }

        public static void SetTexiaoSwith(bool isOn)
        {
            int s = isOn ? 1 : 0;

            isTexiaoOn = s;

            LocalStorage.SetInt("Texiao", s);
        }

        public static void SetZhenpingSwith(bool isOn)
        {
            int s = isOn ? 1 : 0;

            isZhenpingOn = s;

            LocalStorage.SetInt("Zhenping", s);
        }

        public static bool GetMusicSwith()
        {

            // The first call reads the stored value; any stored value other than 1, including 0,
            // counts as off.
            if (isMusicOn == 2)
            {
                isMusicOn = LocalStorage.GetInt("musicSwith");

            }

            return isMusicOn == 1;
        }

        public static bool GetSoundSwith()
        {

            if (isSoundOn == 2)
            {
                isSoundOn = LocalStorage.GetInt("soundSwith");

            }

            return isSoundOn == 1;
        }

        public static bool GetTexiaoSwith()
        {

            if (isTexiaoOn == 2)
            {
                isTexiaoOn = LocalStorage.GetInt("Texiao");

            }

            return isTexiaoOn == 1;
        }

        public static bool GetZhenpingSwith()
        {

            if (isZhenpingOn == 2)
            {
                isZhenpingOn = LocalStorage.GetInt("Zhenping");
            }

            return isZhenpingOn == 1;
        }



    }
}
