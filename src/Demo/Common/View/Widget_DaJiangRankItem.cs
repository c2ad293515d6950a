using UnityEngine;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.View
{
    /// <summary>
    /// One line of the big prize reward table: rank range, prize icon and count.
    /// </summary>
    public class Widget_DaJiangRankItem : MonoBehaviour
    {
        public UILabel labelRank;
        public UISprite spriteItem;
        public UILabel labelItem;

        public void setInfo(BigRaceBaseInfo2 info)
        {
            labelRank.text = info.rankBegin == info.rankEnd ? "第" + info.rankBegin + "名" : "第" + info.rankBegin + "-" + info.rankEnd + "名";
            spriteItem.spriteName = Items.getItemById(info.itemId).ImgID.ToString();
            labelItem.text = FormatOutput.GetItemShow(info.itemId, info.itemNum);
        }
    }
}
