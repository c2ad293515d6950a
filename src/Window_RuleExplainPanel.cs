/*
 * Shows a rule explanation panel with three content pages (rankTemp, jinBiSaiTemp, daJiangSaiTemp)
 * and three tab buttons. Show builds one instance on demand, hides the hall's main panel and picks
 * the page from its type; OnClose restores the main panel, destroys the window and, for type 0,
 * opens the ranking panel again.
 */
using UnityEngine;
using Demo.Common;
using Demo.Common.Network;
using Demo.Lib;

using Demo.Common.View;

using SdkConnect;

public class Window_RuleExplainPanel : MonoBehaviour
{
    /// <summary>
    /// Set by Show and cleared by OnClose; GetOne returns null while it is empty.
    /// </summary>
    public static GameObject instance = null;

    public GameObject closeBtn;

    public GameObject rankTemp;
    public GameObject jinBiSaiTemp;
    public GameObject daJiangSaiTemp;
    public GameObject leftBtn;
    public GameObject centerBtn;
    public GameObject rightBtn;

    int ruleType;


	// Use this for initialization
	void Start () {
        UIEventListener.Get(closeBtn).onClick = OnClose;
        UIEventListener.Get(leftBtn).onClick = SetActiveLeft;
        UIEventListener.Get(centerBtn).onClick = SetActiveCenter;
        UIEventListener.Get(rightBtn).onClick = SetActiveRight;

        if (SdkOthers.isNeedShowRMB() == true)
        {
            // Appended once per instance in Start; which text is added to the right tab's label
            // depends on SdkOthers.isNeedShowRMB().
            rightBtn.transform.Find("Content").GetComponent<UILabel>().text += "[FFFB74FF]万元现金[-]大奖";
        }
        else
        {
            rightBtn.transform.Find("Content").GetComponent<UILabel>().text += "[FFFB74FF]100个白金弹头[-]";
        }

	}


    public static Window_RuleExplainPanel GetOne()
    {
        if (instance == null)
        {
            return null;
        }

        return instance.GetComponent<Window_RuleExplainPanel>();
    }


    /// <summary>
    /// type:0==排行规则 其他 ==比赛规则
    /// </summary>
    /// <param name="type"></param>
    public static void Show(int type = 0)
    {
        // The main panel is hidden only when a new window is built; calling Show on an open window
        // just switches the page.
        if (instance == null)
        {

            HallController.HideMainPanel(true);

            GameObject prefab = (object)ResManager.getOne().Load(ResKey.Common_Window_RuleExplainPanel) as GameObject;
            instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;

            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;

            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();   
            instance.GetComponent<UIPanel>().sortingOrder = 400;

        }

        // ruleType is kept for OnClose. Type 0 shows rankTemp, 1 jinBiSaiTemp, 2 daJiangSaiTemp;
        // any other value leaves the pages as they were.
        GetOne().ruleType = type;
        GetOne().SetActiveInfo(type);
    }


    void OnClose(GameObject go)
    {
        HallController.HideMainPanel(false);    

        instance = null;
        UnityEngine.Object.Destroy(this.gameObject);

        // ruleType is still readable here because Unity destroys the object at the end of the
        // frame, not during this call.
        if (ruleType == 0)
        {
            Window_RankingPanel.Show(0);
        }
       
    }


    /// <summary>
    /// Each tab handler highlights its own tab and dims the other two through SetTrue and SetFalse;
    /// go is not used.
    /// </summary>
    public void SetActiveLeft(GameObject go)
    {
        SetTrue(leftBtn);

        SetFalse(rightBtn);
        SetFalse(centerBtn);
         

    }

    public void SetActiveCenter(GameObject go)
    {
        SetTrue(centerBtn);

        SetFalse(rightBtn);
        SetFalse(leftBtn);
         
    }

    public void SetActiveRight(GameObject go)
    {
        SetTrue(rightBtn);

        SetFalse(leftBtn);
        SetFalse(centerBtn);
         

    }

    /// <summary>
    /// Each tab needs children named Btn, Title (with a UILabel) and Content; SetTrue shows Btn and
    /// Content and gives Title one color, SetFalse hides them and gives it the other.
    /// </summary>
    public void SetTrue(GameObject temp)
    {
        temp.transform.Find("Btn").gameObject.SetActive(true);
        temp.transform.Find("Title").GetComponent<UILabel>().color = ColorUtil.GetColorByString("20519DFF");
        temp.transform.Find("Content").gameObject.SetActive(true);
    }


    public void SetFalse(GameObject temp)
    {
        temp.transform.Find("Btn").gameObject.SetActive(false);
        temp.transform.Find("Title").GetComponent<UILabel>().color = ColorUtil.GetColorByString("70F8FDFF");
        temp.transform.Find("Content").gameObject.SetActive(false);
          
    }

    public void SetActiveInfo(int t)
    {
        if (t == 0)
        {
            rankTemp.SetActive(true);
            jinBiSaiTemp.SetActive(false);
            daJiangSaiTemp.SetActive(false);
        }
        else if (t == 1)
        {
            rankTemp.SetActive(false);
            jinBiSaiTemp.SetActive(true);
            daJiangSaiTemp.SetActive(false);
        }
        else if (t == 2)
        {
            daJiangSaiTemp.SetActive(true);
            rankTemp.SetActive(false);
            jinBiSaiTemp.SetActive(false);
        }
    }


}
