/*
 * Handles dice betting. Each of the three buttons places one bet while DiceGame allows betting: it
 * closes the betting window, sends the bet request and moves the yuanBao marker over the chosen
 * side. BeginBetFlash and EndBetFlash show and hide the three bet sprites and the arrow.
 * WinAnimate plays a frame sequence on the sprite picked by type and multiplier and hides the
 * marker. A queued EndWinAnimate later restores the marker and clears all three sprites.
 */
using Demo.Common.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    public class BetPanel : MonoBehaviour
    {
        public UISprite spriteDa;
        public UISprite spriteXiao;
        public UISprite spriteHe;

        public GameObject yuanBao;

        public GameObject jiantou;

        public GameObject buttonBetDa;
        public GameObject buttonBetXiao;
        public GameObject buttonBetHe;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(buttonBetDa).onClick = BetDa;
            UIEventListener.Get(buttonBetXiao).onClick = BetXiao;
            UIEventListener.Get(buttonBetHe).onClick = BetHe;
        }

        void BetDa(GameObject button)
        {
            // The flag is cleared before the request is sent, so further clicks do nothing while
            // it stays false. canBetTicks is reset at the same time.
            if (DiceGame.Instance.canBetState)
            {
                DiceGame.Instance.canBetState = false;
                DiceGame.Instance.canBetTicks = 0;
                EndBetFlash();
                RequestSender.Instance.Send_SHAIZI_YAZHU_REQUEST(Network.SzTypeEnum.BUY_BIG);
                ShowYuanBao(SzTypeEnum.BUY_BIG);
            }

        }

        void BetXiao(GameObject button)
        {
            if (DiceGame.Instance.canBetState)
            {
                DiceGame.Instance.canBetState = false;
                DiceGame.Instance.canBetTicks = 0;
                EndBetFlash();
                RequestSender.Instance.Send_SHAIZI_YAZHU_REQUEST(Network.SzTypeEnum.BUY_SMALL);
                ShowYuanBao(SzTypeEnum.BUY_SMALL);

            }
        }

        void BetHe(GameObject button)
        {
            if (DiceGame.Instance.canBetState)
            {
                DiceGame.Instance.canBetState = false;
                DiceGame.Instance.canBetTicks = 0;
                EndBetFlash();
                RequestSender.Instance.Send_SHAIZI_YAZHU_REQUEST(Network.SzTypeEnum.BUY_TIE);
                ShowYuanBao(SzTypeEnum.BUY_TIE);
            }
        }

        public void BeginBetFlash()
        {
            // Activates the three bet sprites and the arrow, and sets the sprites' bet image
            // names.
            spriteDa.gameObject.SetActive(true);
            spriteHe.gameObject.SetActive(true);
            spriteXiao.gameObject.SetActive(true);
            jiantou.SetActive(true);

            spriteDa.spriteName = "yada";
            spriteHe.spriteName = "yahe";
            spriteXiao.spriteName = "yaxiao";
        }

        public void EndBetFlash()
        {
            spriteDa.gameObject.SetActive(false);
            spriteHe.gameObject.SetActive(false);
            spriteXiao.gameObject.SetActive(false);
            jiantou.SetActive(false);
        }

        public void WinAnimate(int type = 0, int beishu = 1)
        {
            //0 小 2 大 1和 1,2,4,6
            string pre = string.Empty;
            // count is the number of frames passed to PlaySequenceFrame. It stays 3 unless the
            // multiplier is 4 or 6.
            int count = 3;
            GameObject curGo = null;
            // Type 2 uses spriteDa with prefix r_gold_, type 0 uses spriteXiao with l_gold_, and
            // every other value uses spriteHe with m_gold_.
            if (type == 2)
            {
                pre = "r_gold_";
                curGo = spriteDa.gameObject;
            }
            else if (type == 0)
            {
                pre = "l_gold_";
                curGo = spriteXiao.gameObject;
            }
            else
            {
                //type =1
                pre = "m_gold_";
                curGo = spriteHe.gameObject;
            }


            // Example: type 0 with beishu 4 gives prefix l_gold_4_ and 7 frames. A multiplier
            // other than 1, 2, 4 or 6 adds no suffix and keeps 3 frames.
            if (beishu == 1)
            {
                pre += "1_";
                count = 3;
            }
            else if (beishu == 2)
            {
                pre += "2_";
            }
            else if (beishu == 4)
            {
                pre += "4_";
                count = 7;
            }
            else if (beishu == 6)
            {
                pre += "6_";
                count = 7;
            }

            curGo.SetActive(true);
            PlaySequenceFrame.PlayAnimate(curGo, pre, count, 8, PlayType.Once);


            // The cleanup is queued with a delay argument of 2, while the marker is hidden at
            // once. EndWinAnimate later undoes both.
            GlobalTaskQueue.AddTask(EndWinAnimate, 2);
            yuanBao.SetActive(false);
        }

        void EndWinAnimate()
        {
            yuanBao.SetActive(true);
            // Removes the animation from all three sprites, since any one of them may have been
            // the winning side.
            PlaySequenceFrame.RemoveAnimateCom(spriteDa.gameObject);
            PlaySequenceFrame.RemoveAnimateCom(spriteXiao.gameObject);
            PlaySequenceFrame.RemoveAnimateCom(spriteHe.gameObject);
            spriteDa.gameObject.SetActive(false);
            spriteHe.gameObject.SetActive(false);
            spriteXiao.gameObject.SetActive(false);
        }

        public void ShowYuanBao(SzTypeEnum type)
        {
            SoundSHZ.PlaySound("bibei_yazhu");
            int posX = 0;
            // BUY_BIG places the marker right at x 320, a type whose value is 0 places it left at
            // -320, and any other type leaves it at x 0. The y is always -160.
            if (type == SzTypeEnum.BUY_BIG)
            {
                posX = 320;
            }
            else if (type == 0)
            {
                posX = -320;
            }

            yuanBao.transform.localPosition = new Vector3(posX, -160);
            yuanBao.SetActive(true);
        }

        public void HideYuanBao()
        {
            yuanBao.SetActive(false);
        }
    }
}
