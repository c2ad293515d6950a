/*
 * Spawns a weapon effect under the water object and moves only its inner qianKunQuan child to the
 * given position. It pauses LongWang and plays a sound, plays LongWang's first hit reaction after
 * 1.9 seconds, and 0.6 seconds later resumes LongWang and destroys the whole effect.
 */
namespace Demo.LongGong.View
{
    using Demo.LongGong.Model;
    using Demo.Lib;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class QianKunQuan : MonoBehaviour
    {
        public GameObject fx;
        public GameObject qianKunQuan;

        Vector3 pos;
        /// <summary>
        /// Total runtime is 1.9 + 0.6 = 2.5 seconds; Resume is the last step before Destroy.
        /// </summary>
        IEnumerator showFx()
        {
            LongWang.GetOne().Pause();
            SoundLongGong.PlayQianKunQuan();
            yield return new WaitForSeconds(1.9f);
            LongWang.GetOne().PlayAttacked1();
            yield return new WaitForSeconds(0.6f);
            LongWang.GetOne().Resume();
            Destroy(this.gameObject);
        }

        public static void Show(Vector3 pos)
        {
            GameObject go = GOManager.getOne().Get("WuQiMen/QianKunQuan");
            GameObject item = GameObject.Instantiate(go) as GameObject;
            item.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
            // The root sits at the parent's origin, and only the qianKunQuan child is moved to
            // pos, so the rest of the prefab keeps its authored offsets.
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.transform.localEulerAngles = Vector3.zero;
            item.GetComponent<QianKunQuan>().qianKunQuan.transform.localPosition = pos;
            item.GetComponent<QianKunQuan>().StartCoroutine(item.GetComponent<QianKunQuan>().showFx());
        }
    }
}
