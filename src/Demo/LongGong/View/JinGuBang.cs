/*
 * Spawns a weapon effect under the water scene object at the given x and a fixed height of 540. It
 * pauses LongWang and plays a sound after a short delay, then shakes the panel and plays
 * LongWang's second hit reaction. Finally it resumes LongWang and destroys itself. Show clones the
 * prefab, places it and starts the coroutine directly on the new instance.
 */
namespace Demo.LongGong.View
{
    using Demo.LongGong.Model;
    using Demo.Lib;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class JinGuBang : MonoBehaviour
    {
        public Animation m_animation;
        public GameObject fx;
        public GameObject model;

        /// <summary>
        /// The hit lands 0.3 + 2.2 + 0.3 = 2.8 seconds after start, and the object is destroyed 1.2
        /// seconds later, 4.0 seconds in total. Resume only runs if the coroutine gets that far.
        /// </summary>
        IEnumerator showFx()
        {
            LongWang.GetOne().Pause();
            yield return new WaitForSeconds(0.3f);
            SoundLongGong.PlayJinGuBang();
            yield return new WaitForSeconds(2.2f);
            yield return new WaitForSeconds(0.3f);
            EnterPanel.Shake();
            LongWang.GetOne().PlayAttacked2();
            yield return new WaitForSeconds(1.2f);
            LongWang.GetOne().Resume();
            Destroy(this.gameObject);
        }
        /// <summary>
        /// Skips the cross-fade when the Animation has no clip with that name.
        /// </summary>
        private void playAnimate(string action)
        {
            AnimationClip ani = m_animation.GetClip(action);
            if (ani != null)
            {
                m_animation.CrossFade(action);
            }
        }

        public static void Show(Vector3 pos)
        {
            GameObject go = GOManager.getOne().Get("WuQiMen/JinGuBang");
            GameObject item = GameObject.Instantiate(go) as GameObject;
            item.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
            // Only pos.x is kept; y is fixed at 540 and z is 0. For example, pos (300, 80, 5)
            // places the effect at local (300, 540, 0).
            item.transform.localPosition = new Vector3(pos.x, 540);
            item.transform.localScale = Vector3.one;
            item.transform.localEulerAngles = Vector3.zero;
            // The coroutine is started on the new instance's own component, so it runs on that
            // instance and stops when that instance is destroyed.
            item.GetComponent<JinGuBang>().StartCoroutine(item.GetComponent<JinGuBang>().showFx());
        }
    }
}
