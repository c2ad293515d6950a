/*
 * Fills the hand-type reference panel. paixingDemoList holds fourteen entries, each with a beishu,
 * a paixingid and five card ids. setContent makes one copy of the item template for each entry. It
 * sets the title sprite and card sprites through NiuNiuData and the label text from beishu. It
 * then hides the template and has the UIGrid lay out the copies.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Model;
using Demo.NiuNiu.View;

namespace Demo.NiuNiu.View
{
    public class PaiXingPanel : MonoBehaviour
    {
        public GameObject buttonExit;
        public GameObject ietmPrefab;

        //构造牌型列表
        public List<paixing> paixingDemoList = new List<paixing>{
            new paixing(5,14,13,0,14,1,15),
            new paixing(5,13,21,8,34,47,20),
            new paixing(5,12,23,24,25,11,12),
            new paixing(3,11,17,19,20,22,9),
            new paixing(2,10,22,23,25,12,21),
            new paixing(2,9,22,23,25,12,20),
            new paixing(1,8,22,23,25,12,19),
            new paixing(1,7,22,23,25,12,18),
            new paixing(1,6,22,23,25,12,17),
            new paixing(1,5,22,23,25,12,16),
            new paixing(1,4,22,23,25,12,15),
            new paixing(1,3,22,23,25,12,14),
            new paixing(1,2,22,23,25,17,18),
            new paixing(1,1,15,17,18,20,22)
        };

        // Use this for initialization
        void Start()
        {
            // Content is built once per component, so the list must be final before the panel
            // first starts.
            setContent();
            UIEventListener.Get(buttonExit).onClick = onClose;
        }

        //生成内容
        private void setContent()
        {
            // Each copy is parented beside the template so the same UIGrid arranges it.
            for (int i = 0; i < paixingDemoList.Count; i++)
            {
                GameObject newitem = Instantiate(ietmPrefab) as GameObject;
                newitem.transform.parent = ietmPrefab.transform.parent;
                newitem.transform.localScale = Vector3.one;
                newitem.transform.localEulerAngles = Vector3.zero;
                // The copy is placed far off-screen until the grid repositions it, so it never
                // flashes at the template's spot.
                newitem.transform.localPosition = new Vector3(-4000, -2000, 0);
                newitem.SetActive(true);

                //image
                NiuNiuData.setPaiXingImg(newitem.transform.Find("title").GetComponent<UISprite>(), paixingDemoList[i].paixingid);
                //beishu
                newitem.transform.Find("beishu").GetComponent<UILabel>().text = paixingDemoList[i].beishu.ToString() + "倍";
                //pai1
                NiuNiuData.setPaiImg(newitem.transform.Find("pai1").GetComponent<UISprite>(), paixingDemoList[i].pai1);
                // The second to fifth card sprites come from pai2 to pai5 in the same way as pai1.
                NiuNiuData.setPaiImg(newitem.transform.Find("pai2").GetComponent<UISprite>(), paixingDemoList[i].pai2);
                NiuNiuData.setPaiImg(newitem.transform.Find("pai3").GetComponent<UISprite>(), paixingDemoList[i].pai3);
                NiuNiuData.setPaiImg(newitem.transform.Find("pai4").GetComponent<UISprite>(), paixingDemoList[i].pai4);
                NiuNiuData.setPaiImg(newitem.transform.Find("pai5").GetComponent<UISprite>(), paixingDemoList[i].pai5);
            }
            // The template is hidden after cloning so that the copies start active while it stays
            // out of the grid.
            ietmPrefab.SetActive(false);
            ietmPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        public void onClose(GameObject go)
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Argument order is beishu, paixingid, then the five card ids, as used in the list above.
        /// </summary>
        public struct paixing
        {
            public int beishu;
            public int paixingid;  
            public int pai1;
            public int pai2;
            public int pai3;
            public int pai4;
            public int pai5;
            public paixing(int beishuTmp, int paixingTmp, int pai1Tmp, int pai2Tmp, int pai3Tmp, int pai4Tmp, int pai5Tmp)
            {
                beishu = beishuTmp;
                paixingid = paixingTmp;
                pai1 = pai1Tmp;
                pai2 = pai2Tmp;
                pai3 = pai3Tmp;
                pai4 = pai4Tmp;
                pai5 = pai5Tmp;
            }
        }

    }
}
