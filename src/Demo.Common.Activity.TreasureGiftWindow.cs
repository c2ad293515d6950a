/*
 * Shows the rows of one treasure-gift activity as a panel inside the activity window. Show
 * instantiates the panel prefab under the activity parent, stores the id and fills it. Filling
 * means cloning the hidden template row once per key in the model's item list and passing the
 * activity id and key to each clone's TreasureGiftItem. Refresh repeats the fill on the most
 * recently shown panel, held in the static instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Activity;

public class TreasureGiftWindow : MonoBehaviour
{
    public static GameObject instance;

    public GameObject prefabItem;

    public UILabel labelTips1;
    public UILabel labelTips2;
    public UILabel labelDescribe;
    public UILabel labelTime;

    private int modelId;
    private List<GameObject> cloneGameObject = new List<GameObject>();

    void Start()
    {
    }

    /// <summary>
    /// The scroll panel two levels above the template gets the activity window's left view depth
    /// before the rows are rebuilt.
    /// </summary>
    private void setContent()
    {
        prefabItem.transform.parent.parent.GetComponent<UIPanel>().depth = (int)Window_Activites.leftScoreViewDepth;
        Demo.Common.Activity.TreasureGiftModel model = Demo.Common.Activity.TreasureGiftModel.GetOne(modelId);
        // Old clones are destroyed and forgotten, so repeated refreshes leave one row per current
        // entry.
        for (int i = 0; i < cloneGameObject.Count; i++)
        {
            Destroy(cloneGameObject[i]);
        }
        cloneGameObject.Clear();
        int count = 0;
        foreach (System.Collections.Generic.KeyValuePair<int, string> item in model.GetItemListData())
        {
            count++;
            GameObject go = Instantiate(prefabItem);
            // Rows are first named by running count ("1", "2", …). SetData on the item then
            // renames them by state.
            go.name = count + "";
            go.transform.parent = prefabItem.transform.parent;

            go.transform.localPosition = new Vector3(4000, 2000);
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.SetActive(true);
            cloneGameObject.Add(go);
            go.GetComponent<TreasureGiftItem>().SetData(modelId, item.Key);
        }
        prefabItem.SetActive(false);
        // Asks the grid to re-lay out its children, which moves the parked clones into place.
        prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        labelTime.text = model.GetTimeString();
        labelDescribe.text = model.GetDescription();
        labelTips2.text = model.GetTargetNum().ToString();
    }

    public static void Show(int id)
    {
        if (Window_Activites.GetParent() == null)
        {
            return;
        }
        // Every call makes a new panel and overwrites instance; Refresh only reaches the newest
        // one.
        instance = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Activity/TreasureGift"));
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<TreasureGiftWindow>().modelId = id;
        instance.GetComponent<TreasureGiftWindow>().setContent();
    }

    public static void Refresh()
    {
        if (instance != null)
        {
            instance.GetComponent<TreasureGiftWindow>().setContent();
        }
    }




}
