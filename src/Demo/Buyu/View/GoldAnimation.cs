/*
 * Shows a floating "+amount" label in a gold or silver bitmap font that grows, rises and fades at
 * a given point on the 2D UI camera, then removes itself. GetOne takes an object from the shared
 * Pool if it holds any, or instantiates the prefab under the UI camera. It then writes the text,
 * the font choice and the start position into the component. Start applies the font, configures
 * the scale, position and alpha tweens, sets the label and starts lateDestroy, which acts one
 * second later.
 */
using UnityEngine;
using System.Collections;
using System;
using Demo.Lib;
using System.Collections.Generic;

namespace Demo.Buyu.View {
    
	public class GoldAnimation : MonoBehaviour {

        public static List<GameObject> Pool = new List<GameObject>();

        public static void Clear()
        {
            foreach (var go in Pool)
            {
                Destroy(go);
            }
            Pool.Clear();
        }

        public UILabel label;
        public UIFont fontGold;
        public UIFont fontSilver;

		private Vector3 position = Vector3.zero;
		private string text = "200";
		private bool isJin = true;
        

        /// <summary>
        /// Unity calls this for a new instance, and GetOne calls it directly for a reused one, so
        /// it re-applies the font and rewinds all three tweens each time.
        /// </summary>
        void Start()
        {
            if(isJin)
            {
                label.bitmapFont = fontGold as UIFont;
            }
            else
            {
                label.bitmapFont = fontSilver as UIFont;
            }


            TweenScale ts = GetComponent<TweenScale>();
            // Scale runs from 0.7 to 1.5 with no delay set here, while the rise starts after 0.4
            // seconds and the fade after 0.5 seconds.
            ts.from = Vector3.one * 0.7f;
            ts.to = Vector3.one * 1.5f;
            ts.ResetToBeginning();
            ts.enabled = true;
            ts.PlayForward();

            TweenPosition tp = GetComponent<TweenPosition>();

			tp.from = this.position;
			tp.to = this.position + new Vector3(0, 150, 0);
			tp.delay = 0.4f;
			tp.ResetToBeginning();
			tp.enabled = true;
			tp.PlayForward();

            TweenAlpha ta = GetComponent<TweenAlpha>();
            ta.from = 1.0f;
            ta.to = 0;
            ta.delay = 0.5f;
            ta.ResetToBeginning();
            ta.enabled = true;
            ta.PlayForward();

           
            
			label.text = text;


			StartCoroutine(lateDestroy());

        }

        IEnumerator lateDestroy()
        {
            yield return new WaitForSeconds(1.0f);
            if (Pool.Count < 0)
            {
                Pool.Add(gameObject);
                gameObject.transform.localPosition = new Vector3(3000, 0, 0);
                LeanTween.cancel(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }

        }

        public void DestroySelf()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Returns without any effect outside the Buyu game or when the amount is zero.
        /// </summary>
        public static void GetOne(Vector3 v, long goldNum, bool isJin = true)
        {
            if (!Main.IsBuyuGaming())
            {
                return;
            }
            if (goldNum == 0)
            {
                return;
            }

            bool newOne = false;
            GameObject goldAnimation;
            if (Pool.Count > 0)
            {
                goldAnimation = Pool[0];
                Pool.RemoveAt(0);

            }
            else
            {
				if (GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera") == null)
                {
                    return;
                }

                newOne = true;
                GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_JinbiPrefab_GoldAnimation) as GameObject;
                goldAnimation = (GameObject)Instantiate(prefab);
				goldAnimation.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera").transform;
                goldAnimation.name = "goldAnimation";
            }

            // Logs the object's name when it has no GoldAnimation component.
            if(goldAnimation.GetComponent<GoldAnimation>() == null)
            {
                DebugLog.Info(" jinbi name " + goldAnimation.name);
            }
            goldAnimation.GetComponent<GoldAnimation>().text = "+" + goldNum;
            goldAnimation.GetComponent<GoldAnimation>().isJin = isJin;
            // Shifts the point by (-960, -540) and lifts it 100 units. For example, v = (200, 300)
            // gives (-760, -140), and the label then rises to (-760, 10).
            goldAnimation.GetComponent<GoldAnimation>().position = new Vector3(v.x, v.y, 0) - new Vector3(960, 540) + new Vector3(0, 100);
            goldAnimation.transform.localPosition = goldAnimation.GetComponent<GoldAnimation>().position;
            goldAnimation.transform.localScale = Vector3.one;
            goldAnimation.transform.localEulerAngles = Vector3.zero;

            // A fresh instance gets Start from Unity after these fields are set. A reused one
            // needs this direct call, because Unity runs Start only once per component.
            if (!newOne)
            {
                goldAnimation.GetComponent<GoldAnimation>().Start();
            }
        }

	}
}
