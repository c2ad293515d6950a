/*
 * Shows the local player's nick, gold and avatar along with the online player count, and handles
 * the exit, sound and mall buttons. The sound state is read from Window_Setting at start, and one
 * toggle flips music and sound effects together. It also pauses or resumes the game's sounds and
 * swaps the button icon. Exit only shows the loading overlay and sends the leave request; the
 * actual leaving happens when the response arrives.
 */
using UnityEngine;
using Demo.Common.View;
using Demo.ForestBall.Model;
using Demo.ForestBall.Network;

namespace Demo.ForestBall.View
{
    /// <summary>
    /// My info, the number of players, and the exit, sound and mall buttons.
    /// </summary>
    public class FuncMenuPanel : MonoBehaviour
    {
        public UILabel labelNick;
        public UILabel labelGold;
        public UISprite spriteAvatar;
        public UILabel labelUserNum;
        public GameObject buttonExit;
        public GameObject buttonSound;
        public GameObject buttonMall;

        private bool isSoundOn = true;

        void Start()
        {
            UIEventListener.Get(buttonExit).onClick = onExit;
            UIEventListener.Get(buttonSound).onClick = onSound;
            UIEventListener.Get(buttonMall).onClick = onMall;
            // The music switch alone decides the starting state, which is then used for both music
            // and sound.
            isSoundOn = Window_Setting.GetMusicSwith();
            setSoundSprite();
            RefreshUserInfo();
        }

        public void SetUserNum(int num)
        {
            labelUserNum.text = "在线玩家：" + num + "人";
        }

        public void RefreshUserInfo()
        {
            labelNick.text = Model.User.Role.Nick;
            labelGold.text = Model.User.Role.Gold.ToString();
            // The avatar sprite is named after the AvatarId number.
            spriteAvatar.spriteName = Model.User.Role.AvatarId.ToString();
        }

        /// <summary>
        /// The loading overlay stays up until LEAVE_GAME_TABLE_RESPONSE.
        /// </summary>
        private void onExit(GameObject go)
        {
            Window_Loading.show(0f, string.Empty);
            RequestSender.Instance.leaveGameFieldReq();
        }

        private void onSound(GameObject go)
        {
            // Both switches are set to the same new value, so an earlier mismatch between them is
            // overwritten.
            isSoundOn = !isSoundOn;
            Window_Setting.SetMusicSwith(isSoundOn);
            Window_Setting.SetSoundSwith(isSoundOn);
            if (isSoundOn)
            {
                // Sounds that are already playing are resumed or paused, besides the switches
                // being stored.
                SoundForestBall.ContinueAllSound();
            }
            else
            {
                SoundForestBall.ParseAllSound();
            }
            setSoundSprite();
        }

        private void setSoundSprite()
        {
            buttonSound.transform.Find("Sprite").GetComponent<UISprite>().spriteName = isSoundOn ? "icon-shengyin" : "icon-shengyinguan";
        }

        private void onMall(GameObject go)
        {
            Window_Mall.show(2);
        }
    }
}
