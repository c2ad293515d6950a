/*
 * Shows one of three child objects for the verification state held in RealNameVerifyModel, and
 * opens the real-name dialog when its button is clicked. Start publishes the static instance and
 * draws the state once; later redraws come from calls to UpdateState.
 */
using UnityEngine;
namespace Demo.RealNameVerify
{
    using SdkConnect;
    using Demo.Common.View;
    using Demo.Lib;
    public class RealNameStateWidget : MonoBehaviour
    {

        public GameObject stateNot;
        public GameObject stateIng;
        public GameObject stateFinish;
        public GameObject OnVerify;
        public static RealNameStateWidget instance = null;
        // Use this for initialization
        void Start()
        {
            instance = gameObject.GetComponent<RealNameStateWidget>();
            UIEventListener.Get(OnVerify).onClick = OnVerifyClick;
            UpdateState();
        }
        public static RealNameStateWidget GetOne()
        {
            return instance;
        }

        public void OnVerifyClick(GameObject go)
        {
            CompeleteUserInfo.show();
        }

        public void UpdateState()
        {
            RealNameVerifyState state = Singleton<RealNameVerifyModel>.Instance.getCurrentState();
            // Once verified, the widget hides itself entirely during a Buyu game instead of
            // showing stateFinish. Any state other than Verifyed or Verifying, including unmapped
            // ints, shows stateNot.
            if (state == RealNameVerifyState.Verifyed)
            {
                if (Main.IsBuyuGaming())
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    stateNot.SetActive(false);
                    stateIng.SetActive(false);
                    stateFinish.SetActive(true);
                }
            }
            else if (state == RealNameVerifyState.Verifying)
            {
                stateNot.SetActive(false);
                stateIng.SetActive(true);
                stateFinish.SetActive(false);
            }
            else
            {
                stateNot.SetActive(true);
                stateIng.SetActive(false);
                stateFinish.SetActive(false);
            }
        }

    }
}
