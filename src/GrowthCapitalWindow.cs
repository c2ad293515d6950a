/*
 * Panel for the growth-capital activity. Show loads the prefab under the activities window, keeps
 * it in the static instance, stores the activity id and builds the content. Refresh rebuilds the
 * content while the panel exists. setContent destroys earlier clones, shows the buy button only
 * before purchase and clones the template row once per reward entry, letting the grid lay them
 * out. It then fills the time and description labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Activity;
using Demo.Common.View;

public class GrowthCapitalWindow : MonoBehaviour
{
    public static GameObject instance;
    public GameObject prefabItem;
    public UILabel labelDescribe;
    public UILabel labelTime;
    public GameObject buyBtn;
    private int modelId;

    private List<GameObject> cloneGameObject = new List<GameObject>();

    void Start()
    {
        UIEventListener.Get(buyBtn).onClick = OnClickBuyBtn;
    }

    public static void Show(int id)
    {
        // Without an activities parent nothing is created, and instance keeps its previous value.
        if (Window_Activites.GetParent() == null)
            return;
        
        instance = Instantiate(Resources.Load<GameObject>("Activity/GrowthCapitalPanel"));
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        // modelId must be set before setContent, because the content is read from the model with
        // that id.
        instance.GetComponent<GrowthCapitalWindow>().modelId = id;
        instance.GetComponent<GrowthCapitalWindow>().setContent();
    }

    public static GrowthCapitalWindow GetOne()
    {
        if (instance == null)//为空不实例化
            return null;

        return instance.GetComponent<GrowthCapitalWindow>();//实例化
    }

    public static void Refresh()
    {
        if (instance != null)
            instance.GetComponent<GrowthCapitalWindow>().setContent();
    }

    //设置内容
    private void setContent()
    {
        // The template's grandparent panel takes its depth from the activities window setting.
        prefabItem.transform.parent.parent.GetComponent<UIPanel>().depth = Window_Activites.leftScoreViewDepth;
        var model = GrowthCapitalModel.GetOne(modelId);

        for (int i = 0; i < cloneGameObject.Count; ++i)
        {
            Destroy(cloneGameObject[i]);
        }

        cloneGameObject.Clear();
        if (model.isBuy)
        {
            this.SetBuyBtnState(false);
        }
        else
        {
            this.SetBuyBtnState(true);
        }
        foreach (KeyValuePair<int, string> item in model.GetItemListData())
        {
            // Each clone is named after its reward key, for example "3". It starts at a far-off
            // local position until the grid repositions it.
            GameObject obj = Instantiate(prefabItem) as GameObject;
            obj.transform.parent = prefabItem.transform.parent;
            obj.name = item.Key.ToString();
            obj.transform.localPosition = new Vector3(4000, 2000);
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.SetActive(true);
            cloneGameObject.Add(obj);
            obj.GetComponent<GrowthCapitalItem>().SetData(modelId, item.Key);
        }

        // The template itself stays hidden; only the clones show.
        prefabItem.SetActive(false);
        prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

        labelTime.text = model.GetTimeString(model.GetItemListData().Count);
        labelDescribe.text = model.GetDescription();
    }

    void OnClickBuyBtn(GameObject go)
    {
        if (Demo.Common.Model.UserInfo.PCyuanbao < GrowthCapitalModel.GetOne(modelId).costYBNum)
        {
            MessageBox.Show("提示", "元宝不足是否立即获取?\n（1元=10元宝）", 3, "返回", null, null, "确定", OpenMall);
        }
        else
        {
            // Sends operation 1 with an empty parameter, after the same PCyuanbao check that the
            // row buttons use.
            Demo.Common.Activity.RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(modelId, 1, "");
        }
    }

    void OpenMall(GameObject button)
    {
        Window_Mall.show(20);
    }

    //设置购买按钮状态
    public void SetBuyBtnState(bool isT = false)
    {
        buyBtn.SetActive(isT);
    }
}
