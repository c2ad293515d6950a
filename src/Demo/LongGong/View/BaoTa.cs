/*
 * Plays a one-shot tower strike on the dragon king. Show clones the "WuQiMen/BaoTa" prefab under
 * the water object and calls StartDo, which plays the sound, hides the effect and starts showFx.
 * The coroutine halts the dragon king's path and, 0.8 s later, reveals the effect with a screen
 * shake and a hit animation. After 1 s more it resumes the path and destroys the clone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Common.Model;
using Demo.LongGong.Network;
using Demo.LongGong.Model;
using LitJson;
using Demo.Lib;
using Demo.Common.View;

namespace Demo.LongGong.View
{
    public class BaoTa : MonoBehaviour
    {
        public GameObject fx;

        void StartDo()
        {
            SoundLongGong.PlayLingLongTa();
            fx.SetActive(false);
            StartCoroutine(showFx());
        }
        IEnumerator showFx()
        {
            LongWang.GetOne().Pause();
            yield return new WaitForSeconds(0.8f);
            fx.SetActive(true);
            // 震动
            EnterPanel.Shake();
            LongWang.GetOne().PlayAttacked2();
            yield return new WaitForSeconds(1.0f);
            LongWang.GetOne().Resume();
            Destroy(this.gameObject);
        }

        public static void Show(Vector3 pos)
        {
            GameObject obj = GOManager.getOne().Get("WuQiMen/BaoTa");
            GameObject tmp = Instantiate(obj) as GameObject;
            tmp.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
            // Only pos.x is used; the height and depth are fixed at 540 and 300.
            tmp.transform.localPosition = new Vector3(pos.x, 540, 300);
            tmp.transform.localScale = Vector3.one;
            tmp.transform.localEulerAngles = Vector3.zero;
            tmp.GetComponent<BaoTa>().StartDo();
        }
    }
}
