/*
 * Lights one of the color lighting modes for a result and turns it off again after a delay.
 * Special results also shake the scene and open the DSY/DSX display.
 */
using UnityEngine;

namespace Demo.ForestBall.View
{
    public class BackLightingPanel : MonoBehaviour
    {
        public GameObject[] lightMode;

        //ColorType: 0-红色 1-黄色 2-绿色 3-哔哔鸽动物
        public void ShowColorByResult(int result, bool isNormal)
        {
            // A normal result keeps the light for 7 seconds, and a special one for 15.
            int timer = 7;
            CloseAll();
            if (!isNormal)
            {
                timer = 15;
                ForestBallController.GetOne().Shake();
                ForestBallController.GetOne().rotatePanel.OpenDSYDSX();
            }
            // Results 0 to 3 need lightMode to have at least four entries. Any other result leaves
            // every light off, but the close timer still runs.
            switch (result)
            {
                case 0:
                    lightMode[0].SetActive(true);
                    break;
                case 1:
                    lightMode[1].SetActive(true);
                    break;
                case 2:
                    lightMode[2].SetActive(true);
                    break;
                case 3:
                    lightMode[3].SetActive(true);
                    break;
                default:
                    break;
            }
            StartCoroutine(CloseLight(timer));
        }

        private void CloseAll()
        {
            for (int i = 0; i < lightMode.Length; i++)
            {
                lightMode[i].SetActive(false);
            }
            // Also closes the DSY/DSX display, so the delayed close clears what a special result
            // opened.
            ForestBallController.GetOne().rotatePanel.CloseDSYDSX();
        }

        System.Collections.IEnumerator CloseLight(int timer)
        {
            yield return new WaitForSeconds(timer);
            CloseAll();
        }
    }
}
