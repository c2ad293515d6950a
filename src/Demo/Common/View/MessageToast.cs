/*
 * Pops a short colored message just below the screen center. After a delay set by speed, it moves
 * up 80 units while fading, and it destroys itself when the fade ends. The durations of the move
 * and the fade come from the tween components on the prefab; this code sets only their delays and
 * the start and end positions.
 */
using UnityEngine;
using Demo.Lib;
using System;

namespace Demo.Common.View
{
    public class MessageToast : MonoBehaviour
    {
        public GameObject Bg;
        public GameObject labelContent;
        /// <summary>
        /// Values are milliseconds of delay before the tweens start.
        /// </summary>
        public enum speed
        {
            slow=3000,
            normal=1000,
            fast=500
        }
        void Start()
        {

        }

        void OnCancel()
        {
            GameObject.Destroy(gameObject);
        }


        public static void Show(string content, speed speedTmp = speed.normal, string color = "[73BDEE]")
        {
            // The text is wrapped in a color tag and a closing [-]; an empty color leaves it
            // unwrapped.
            if (color != string.Empty)
            {
                content = color + content + "[-]";
            }
            GameObject instance = null;
            UnityEngine.Object widgetMessageBox = ResManager.getOne().Load(ResKey.Common_Widget_MessageToast, "");
            instance = GameObject.Instantiate(widgetMessageBox as GameObject);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
            instance.transform.localPosition = new Vector3(0, -100, 0);
            instance.transform.localScale = new Vector3(1, 1, 1);
            instance.transform.localEulerAngles = new Vector3(0, 0, 0);

            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth()+50;
            // Sorting order 600 places it above MessageBox and HoverTips, which use 400.
            instance.GetComponent<UIPanel>().sortingOrder = 600;
            MessageToast toast = instance.GetComponent<MessageToast>();

            toast.labelContent.GetComponent<UILabel>().text = content;


            TweenPosition tweenPosition = instance.GetComponent<TweenPosition>();
            // Converts milliseconds to seconds: normal gives a 1 second delay and slow gives 3
            // seconds.
            tweenPosition.delay = (int)speedTmp*0.001f;
            tweenPosition.from = instance.transform.localPosition;
            // Moves from y -100 to y -20, keeping x and z.
            tweenPosition.to = new Vector3(instance.transform.localPosition.x, instance.transform.localPosition.y + 80, instance.transform.localPosition.z);
            tweenPosition.ResetToBeginning();
            tweenPosition.enabled = true;
            tweenPosition.PlayForward();
            
            TweenAlpha tweenAlpha = instance.GetComponent<TweenAlpha>();
            tweenAlpha.delay = (int)speedTmp * 0.001f;
            tweenAlpha.ResetToBeginning();
            tweenAlpha.enabled = true;
            tweenAlpha.PlayForward();
            
            // Tying destruction to the alpha tween's finish ends the toast's life when the fade
            // ends.
            EventDelegate.Add(tweenAlpha.onFinished, toast.OnCancel);
        }
    }

}
