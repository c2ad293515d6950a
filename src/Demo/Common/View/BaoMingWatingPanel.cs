/*
 * Shows the signed-up count against the race's required count, and sends one enter-table request
 * when the count fills. Push handlers reach the live panel through the static instance, and Show
 * resets the once-only flag.
 */
using UnityEngine;
using Demo.Buyu.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Waiting after sign-up: shows "signed up/needed to start" (server push 7). When full it asks
    /// to enter (14), and enters the race fishing room on the server's 15.
    /// </summary>
    public class BaoMingWatingPanel : MonoBehaviour
    {
        public UILabel labelCurrentUser;

        public int currentUser = 0;
        private bool entering = false;

        private static BaoMingWatingPanel instance = null;

        public static BaoMingWatingPanel GetOne()
        {
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public void Show()
        {
            instance = this;
            entering = false;
            gameObject.SetActive(true);
            SetCurrentUser(currentUser);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetCurrentUser(int num)
        {
            currentUser = num;
            int need = BaoMingPanel.CurrentRaceInfo.peopleNum;
            if (labelCurrentUser != null)
            {
                labelCurrentUser.text = num + "/" + need;
            }
            // Fires only when the requirement is positive, the count is full and the panel is
            // active. With peopleNum 4, counts 3 then 4 send one request, on 4; a later 5 sends
            // nothing until Show resets entering.
            if (!entering && need > 0 && num >= need && gameObject.activeInHierarchy)
            {
                entering = true;
                RequestSender.Send_RACE_ENTER_GAME_TABLE_REQUEST();
            }
        }
    }
}
