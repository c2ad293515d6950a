using System.Collections.Generic;
using UnityEngine;
using Demo.ForestBall.Model;
using Demo.ForestBall.Network;

namespace Demo.ForestBall.View
{
    /// <summary>
    /// The last results, newest first: each item shows the animal on its color ring ("animal" and
    /// "bg" sprites) and banker/player/tie ("zxh").
    /// </summary>
    public class RecordPanel : MonoBehaviour
    {
        public GameObject[] items;

        private List<GameResultLog> data = new List<GameResultLog>();

        public void SetData(List<GameResultLog> list)
        {
            data = list;
        }

        public void StartShowRecord()
        {
            for (int i = 0; i < items.Length; i++)
            {
                // The log is oldest first, so item 0 takes the last entry.
                int k = data.Count - 1 - i;
                if (k < 0)
                {
                    items[i].SetActive(false);
                    continue;
                }
                items[i].SetActive(true);
                items[i].transform.Find("animal").GetComponent<UISprite>().spriteName = ForestImgData.SetAnimalSprite(data[k].animalType);
                items[i].transform.Find("bg").GetComponent<UISprite>().spriteName = ForestImgData.SetAnimalBg(data[k].colorType);
                items[i].transform.Find("zxh").GetComponent<UISprite>().spriteName = ForestImgData.SetZXHName(data[k].zxhType);
            }
        }
    }
}
