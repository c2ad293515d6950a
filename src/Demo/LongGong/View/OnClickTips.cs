/*
 * Clicking this object shows a light-blue toast telling the player to attack the dragon king with
 * the skills below or the missiles on the right.
 */
using UnityEngine;
using Demo.Common.View;
using Demo.Lib;
using Demo.LongGong.Model;

namespace Demo.LongGong.View
{
    public class OnClickTips : MonoBehaviour
    {
        public Texture mouseTexture;
        public int mouseWidth = 100;
        public int mouseHeight = 100;

        void Start()
        {
            UIEventListener.Get(gameObject).onClick = onClick;
        }

        public void onClick(GameObject button)
        {
            MessageToast.Show("使用下方技能或者右侧导弹攻击龙王", MessageToast.speed.normal, "[73BDEE]");
        }
    }
}
