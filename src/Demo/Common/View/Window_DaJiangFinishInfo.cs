/*
 * Shows the result panel of a BigRaceFinishInfo. setInfo writes the score breakdown, rank and
 * prize into the labels and decides whether the prize row appears. It then activates the panel and
 * replays its fade and scale tweens. Start registers the component in the static instance and
 * wires the two buttons. Closing leaves the running Buyu round and loads the main scene, and the
 * encore button does the same before requesting game type 300.
 */
namespace Demo.Common.View
{
    using System;
    using UnityEngine;
    using Demo.Common.Network;
    using Demo.Common.Model;
    using Demo.Lib;

    public class Window_DaJiangFinishInfo : MonoBehaviour
    {
        /// <summary>
        /// 获得所有对外方法 当前实例
        /// </summary>
        public static Window_DaJiangFinishInfo instance = null;

        /// <summary>
        /// 初始分
        /// </summary>
        public UILabel LabelbaseScore;

        /// <summary>
        /// 炮倍比例
        /// </summary>
        public UILabel LabelcannonRate;

        /// <summary>
        /// Vip加成
        /// </summary>
        public UILabel LabelvipRate;

        /// <summary>
        /// 重置加成
        /// </summary>
        public UILabel LabelResetRate;

        /// <summary>
        /// 下次加成
        /// </summary>
        public UILabel LabelNextResetRate;

        /// <summary>
        /// 最终积分
        /// </summary>
        public UILabel LabelfinalScore;

        /// <summary>
        /// 最大积分
        /// </summary>
        public UILabel LabelmaxScore;

        /// <summary>
        /// 奖励排名
        /// </summary>
        public UILabel Labelrank;

        /// <summary>
        /// 奖品图片
        /// </summary>
        public UISprite SpriteitemImg;

        /// <summary>
        /// 奖品数量
        /// </summary>
        public UILabel LabelItemNum;

        /// <summary>
        /// 最终领奖截止时间
        /// </summary>
        public UILabel LabelendTime;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public GameObject buttonClose;

        /// <summary>
        /// 再战一局
        /// </summary>
        public GameObject buttonEncore;

        /// <summary>
        /// 遮罩UI
        /// </summary>
        public GameObject zhezhao;

        /// <summary>
        /// 底部主体UI
        /// </summary>
        public GameObject body;

        /// <summary>
        /// 初始化
        /// </summary>
        private void Start()
        {
            // instance is set only when Start runs, so it stays null until then; nothing here
            // clears it.
            instance = this.gameObject.GetComponent<Window_DaJiangFinishInfo>();
            UIEventListener.Get(this.buttonClose).onClick = this.OnClose;
            UIEventListener.Get(this.buttonEncore).onClick = this.OnEncore;
        }

        /// <summary>
        /// 设置各个值的信息
        /// </summary>
        /// <param name="data">BigRaceFinishInfo </param>
        public void setInfo(BigRaceFinishInfo data)
        {
            // The next reset bonus is the current one plus 1, capped at 10: resetRate 3 gives 4,
            // 9.5 gives 10, and 12 also gives 10, below the current value.
            float tRate = System.Math.Min(10f, data.resetRate + 1f);
            this.LabelbaseScore.text = data.baseScore.ToString();
            this.LabelcannonRate.text = data.cannonRate + "%";
            this.LabelvipRate.text = data.vipRate + "%";
            this.LabelResetRate.text = data.resetRate + "%";
            this.LabelNextResetRate.text = tRate + "%";
            this.LabelfinalScore.text = data.finalScore.ToString();
            this.LabelmaxScore.text = data.maxScore.ToString();
            this.Labelrank.text = data.rank.ToString();
            // The sprite name is set even when the prize row is hidden below.
            this.SpriteitemImg.spriteName = Items.getItemById(data.itemId).ImgID.ToString();

            // 只有排名不超过100 且最大分不低于2500才可获取奖励
            if (data.rank<=100&&data.maxScore>=2500)
            {
                // Example: rank 100 with maxScore 2500 qualifies; rank 101, or maxScore 2499, does
                // not.
                this.SpriteitemImg.gameObject.SetActive(true);
                this.LabelItemNum.text ="+"+ data.ItemNum;
            }
            else
            {
                this.SpriteitemImg.gameObject.SetActive(false);
                this.LabelItemNum.text = "暂未获得排名奖励";
            }

            this.LabelendTime.text = "最终奖励以" + data.endTime + "之后的排名发放！";
            // The panel is activated before the tweens restart; each tween is reset to its start
            // and played forward so a reused panel animates again.
            this.gameObject.SetActive(true);
            this.zhezhao.GetComponent<TweenAlpha>().ResetToBeginning();
            this.zhezhao.GetComponent<TweenAlpha>().enabled = true;
            this.zhezhao.GetComponent<TweenAlpha>().PlayForward();
            this.body.GetComponent<TweenScale>().ResetToBeginning();
            this.body.GetComponent<TweenScale>().enabled = true;
            this.body.GetComponent<TweenScale>().PlayForward();
        }

        /// <summary>
        /// 点击关闭并 退出游戏
        /// </summary>
        /// <param name="go">GameObject</param>
        public void OnClose(GameObject go)
        {
            // Outside a Buyu game nothing happens, and the panel is never hidden or destroyed
            // here. Inside one, the round is exited, the server-close callback cleared and the
            // main scene loaded.
            if (Main.IsBuyuGaming())
            {
                 Demo.Buyu.Controller.Director.ExitRoundGame();
                 Demo.Common.Controller.GameServerClose.OnGameServerCloseCallback = null;
                 SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_None, false);
            }
        }

        /// <summary>
        /// 点击再战一界
        /// </summary>
        /// <param name="go">GameObject</param>
        private void OnEncore(GameObject go)
        {
            // Close runs first, so the round is left before the request for game type 300 is sent.
            this.OnClose(null);
            PackSender.sendGameType(300);
        }
    }
}
