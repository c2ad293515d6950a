/*
 * Floats a short text, by default 闪避, 200 units upward from a point while fading it out over a
 * given time, then destroys it. Show starts from the PitX and PitY of the user's Pao and does
 * nothing for user 0. ShowPosition takes the point directly and parents the text under a different
 * object path. Both load the same prefab, show one of its two labels according to type, and add
 * fresh alpha and position tweens. When the alpha tween finishes, it triggers DestroySelf.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.View;

namespace Demo.Common.View
{
    public class MissDongHua : MonoBehaviour
    {
        public UILabel labelContent;
        public UILabel labelContentDec;
        public static void Show(uint userId = 0, string content = "闪避",float time = 1,int type = 0)
        {
            // User 0 produces nothing, so a call with 0 does nothing.
            if (userId == 0)
            {
                return;
            }
            Vector3 pos = new Vector3(Pao.GetUserPao(userId).PitX, Pao.GetUserPao(userId).PitY);
            // Shifts the point by (960, 540) before using it as a local position: a pit at (1000,
            // 600) lands at (40, 60).
            Vector3 MovePos = pos - new Vector3(960, 540);
			UnityEngine.Object ub = ResManager.getOne ().Load (ResKey.Buyu_Widget_Miss, "");
			GameObject tmp = GameObject.Instantiate (ub as GameObject);
            tmp.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject", "", true).transform;
            tmp.transform.localPosition = MovePos;
            tmp.transform.localScale = new Vector3(1, 1, 1);
            tmp.transform.localEulerAngles = new Vector3(0, 0, 0);

            // Type 0 uses labelContent; any other value uses labelContentDec, and the other label
            // is hidden.
            if (type == 0)
            {
                tmp.GetComponent<MissDongHua>().labelContent.text = content;
                tmp.GetComponent<MissDongHua>().labelContent.gameObject.SetActive(true);
                tmp.GetComponent<MissDongHua>().labelContentDec.gameObject.SetActive(false);
            }
            else
            {
                tmp.GetComponent<MissDongHua>().labelContentDec.text = content;
                tmp.GetComponent<MissDongHua>().labelContentDec.gameObject.SetActive(true);
                tmp.GetComponent<MissDongHua>().labelContent.gameObject.SetActive(false);
            }

            // New tween components are added on every call: alpha goes from 1 to 0 and position
            // rises 200 units, both over time seconds.
            TweenAlpha AbhaTweenAlpha = tmp.AddComponent<TweenAlpha>();
            AbhaTweenAlpha.from = 1;
            AbhaTweenAlpha.to = 0;
            AbhaTweenAlpha.duration = time;

            TweenPosition aTweenPosition = tmp.AddComponent<TweenPosition>();
            aTweenPosition.from = MovePos;
            aTweenPosition.to = MovePos + new Vector3(0, 200, 0);
            aTweenPosition.duration = time;

            // Both tweens last time seconds, so the object is destroyed just as it reaches the top
            // of its rise.
            AbhaTweenAlpha.AddOnFinished(tmp.GetComponent<MissDongHua>().DestroySelf);
        }

        public static void ShowPosition(Vector3 pos,string content = "闪避", float time = 1, int type = 0)
        {
            // Applies the same (960, 540) shift as Show.
            Vector3 MovePos = pos - new Vector3(960, 540);
            UnityEngine.Object ub = ResManager.getOne().Load(ResKey.Buyu_Widget_Miss, "");
            GameObject tmp = GameObject.Instantiate(ub as GameObject);
            // Parents under the object found by the short path 3DGameObject, while Show uses the
            // full UI Root path.
            tmp.transform.parent = GOManager.getOne().Get("3DGameObject", "", true).transform;
            tmp.transform.localPosition = MovePos;
            tmp.transform.localScale = new Vector3(1, 1, 1);
            tmp.transform.localEulerAngles = new Vector3(0, 0, 0);

            if (type == 0)
            {
                tmp.GetComponent<MissDongHua>().labelContent.text = content;
                tmp.GetComponent<MissDongHua>().labelContent.gameObject.SetActive(true);
                tmp.GetComponent<MissDongHua>().labelContentDec.gameObject.SetActive(false);
            }
            else
            {
                tmp.GetComponent<MissDongHua>().labelContentDec.text = content;
                tmp.GetComponent<MissDongHua>().labelContentDec.gameObject.SetActive(true);
                tmp.GetComponent<MissDongHua>().labelContent.gameObject.SetActive(false);
            }

            TweenAlpha AbhaTweenAlpha = tmp.AddComponent<TweenAlpha>();
            AbhaTweenAlpha.from = 1;
            AbhaTweenAlpha.to = 0;
            AbhaTweenAlpha.duration = time;

            TweenPosition aTweenPosition = tmp.AddComponent<TweenPosition>();
            aTweenPosition.from = MovePos;
            aTweenPosition.to = MovePos + new Vector3(0, 200, 0);
            aTweenPosition.duration = time;

            AbhaTweenAlpha.AddOnFinished(tmp.GetComponent<MissDongHua>().DestroySelf);
        }

        void DestroySelf()
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
