/*
 * Shows a floating "+amount" label that rises and fades at a given point on the 2D UI camera, then
 * removes itself. The static GetOne entry takes an object from the shared Pool when it has one, or
 * instantiates the prefab under the UI camera. It then writes the text and start position into the
 * component and places the transform. Start configures the position and alpha tweens, sets the
 * label and starts lateDestroy, which acts one second later.
 */
using UnityEngine;
using System.Collections;
using System;
using Demo.Lib;
using System.Collections.Generic;

namespace Demo.Buyu.View {
    
	public class GainCoinAnimation : MonoBehaviour {

        /// <summary>
        /// Shared by every instance. GetOne removes entries from the front, and Clear destroys
        /// whatever the list still holds.
        /// </summary>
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

		private Vector3 position = Vector3.zero;
		private string text = "200";
		private bool isJin = true;
        

        /// <summary>
        /// Unity calls this for a new instance, and GetOne calls it directly for a reused one, so
        /// it must fully re-arm both tweens each time. ResetToBeginning rewinds each tween before
        /// PlayForward.
        /// </summary>
        void Start()
        {
            TweenPosition tp = GetComponent<TweenPosition>();

			tp.from = this.position;
			// The label rises 150 units above its start point after a 0.4 second delay, and the
			// fade begins 0.1 seconds after that.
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
        /// Returns without showing anything when not in the Buyu game or when goldNum is zero. A
        /// negative amount is shown as text like "+-5", because the sign is simply appended after
        /// the plus.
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
            GameObject coinAnimation;
            if (Pool.Count > 0)
            {
                coinAnimation = Pool[0];
                Pool.RemoveAt(0);

            }
            else
            {
				// With no pooled object and no UI camera node, nothing is created.
				if (GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera") == null)
                {
                    return;
                }

                newOne = true;
                GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_JinbiPrefab_GainCoinAnimation) as GameObject;
                coinAnimation = (GameObject)Instantiate(prefab);
				coinAnimation.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera").transform;
                coinAnimation.name = "goldAnimation";
            }

            coinAnimation.GetComponent<GainCoinAnimation>().text = "+" + goldNum;
            coinAnimation.GetComponent<GainCoinAnimation>().isJin = isJin;
            // Moves the origin by (960, 540) and lifts the label 100 units. For example, v =
            // (1000, 600) gives (40, 160), and the tween then ends at (40, 310).
            coinAnimation.GetComponent<GainCoinAnimation>().position = new Vector3(v.x, v.y, 0) - new Vector3(960, 540) + new Vector3(0, 100);
            coinAnimation.transform.localPosition = coinAnimation.GetComponent<GainCoinAnimation>().position;
            coinAnimation.transform.localScale = Vector3.one;
            coinAnimation.transform.localEulerAngles = Vector3.zero;

            // Unity runs Start by itself only once per component, on a fresh instance after this
            // method has set its fields. A reused object needs this explicit call to replay.
            if (!newOne)
            {
                coinAnimation.GetComponent<GainCoinAnimation>().Start();
            }
        }

	}
}
