/*
 * Shows a start-bet or stop-bet banner with its matching sound and hides itself one second after
 * being enabled. show asks NiuNiuController to display the panel and chooses the sprite and sound
 * by the flag. OnEnable starts the hide timer each time the panel becomes active.
 */
using Demo.NiuNiu.Model;
using Demo.Lib;
using System.Collections;
using UnityEngine;

namespace Demo.NiuNiu.View
{
    public class ActionPanel : MonoBehaviour
    {
        public GameObject actionImg;

        /// <summary>
        /// The timer restarts on every enable, and disabling the object stops it, so each
        /// appearance lasts about one second.
        /// </summary>
        void OnEnable()
        {
            StartCoroutine(lateClose());
        }
        public void show(bool type)
        {
            NiuNiuController.instance.showActionPanel();
            if (type)
            {
                actionImg.GetComponent<UISprite>().spriteName = "zi-kaishixiazhu";
                SoundNiuNiu.PlayStartBetSound();
            }
            else
            {
                actionImg.GetComponent<UISprite>().spriteName = "zi-tingzhixiazhu";
                SoundNiuNiu.PlayStopBetSound();
            }
        }
        IEnumerator lateClose()
        {
            yield return new WaitForSeconds(1f);
            onClose(null);
        }
        /// <summary>
        /// The GameObject argument is not read, which is why lateClose can pass null.
        /// </summary>
        public void onClose(GameObject go)
        {
            this.gameObject.SetActive(false);
        }
    }
}
