/*
 * Spawns a weapon effect under the water scene object and runs a timed sequence on it: pause
 * LongWang, play a sound, show a spin effect, then play a thrust animation and effect with
 * LongWang's first hit reaction. It then resumes LongWang and destroys itself. Show is the entry
 * point: it clones the prefab, places it and calls StartDo, which hides both effects and starts
 * the coroutine.
 */
namespace Demo.LongGong.View
{
    using Demo.LongGong.Model;
    using Demo.Lib;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class HuoJianQiang : MonoBehaviour
    {
        public Animation m_animation;
        public GameObject fxZhuan;
        public GameObject fxCi;

        /// <summary>
        /// Both effects are hidden here, even if the prefab was saved with them active, so that
        /// only the coroutine decides when they appear.
        /// </summary>
        private void StartDo()
        {
            playAnimate("zhuan");
            fxCi.SetActive(false);
            fxZhuan.SetActive(false);
            StartCoroutine(showFx());
        }
        /// <summary>
        /// The whole sequence lasts 0.2 + 0.3 + 0.5 = 1.0 seconds. Resume runs only if the
        /// coroutine reaches its end, so destroying or disabling this object earlier would leave
        /// LongWang paused.
        /// </summary>
        IEnumerator showFx()
        {
            LongWang.GetOne().Pause();
            SoundLongGong.PlayHuoJianQiang();
            yield return new WaitForSeconds(0.2f);
            fxZhuan.SetActive(true);
            yield return new WaitForSeconds(0.3f);//转
            fxCi.SetActive(true);
            playAnimate("ci");
            LongWang.GetOne().PlayAttacked1();
            yield return new WaitForSeconds(0.5f);
            LongWang.GetOne().Resume();
            Destroy(this.gameObject);
        }
        /// <summary>
        /// Plays the clip only if the Animation has one with that name, so a missing clip is
        /// skipped without error. CrossFade blends from whatever is currently playing.
        /// </summary>
        private void playAnimate(string action)
        {
            AnimationClip ani = m_animation.GetClip(action);
            if (ani != null)
            {
                m_animation.CrossFade(action);
            }
        }

        /// <summary>
        /// pos is a local position under the water object, not world space. Scale and rotation are
        /// reset so the prefab's own transform values do not carry over.
        /// </summary>
        public static void Show(Vector3 pos)
        {
            GameObject go = GOManager.getOne().Get("WuQiMen/HuoJianQiang");
            GameObject item = GameObject.Instantiate(go) as GameObject;
            item.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
            item.transform.localPosition = pos;
            item.transform.localScale = Vector3.one;
            item.transform.localEulerAngles = Vector3.zero;
            item.GetComponent<HuoJianQiang>().StartDo();
        }
    }
}
