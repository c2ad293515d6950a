/*
 * Replays a scale and alpha tween whenever the object is enabled and hides it again after one
 * second. Suicide resets both tweens to their start before deactivating, so the next enable plays
 * from the beginning.
 */
using System.Collections;
using UnityEngine;
using Demo.Lib;


namespace Demo.Common.View{
    public class ModeClick : MonoBehaviour {

        void Start () {
        }

        void OnEnable()
        {
            gameObject.GetComponent<TweenScale>().enabled = true;
            gameObject.GetComponent<TweenAlpha>().enabled = true;
            StartCoroutine(Suicide());
        }

        void OnDisable()
        {
        }

        IEnumerator Suicide()
        {
            yield return new WaitForSeconds(1f);
            gameObject.GetComponent<TweenScale>().ResetToBeginning();
            gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            gameObject.SetActive(false);
        }
    }
}
