/*
 * Lists the packs of one time-limited gift bag activity inside the activity window. Show
 * instantiates the panel, parents it under Window_Activites.GetParent(), records the activity id
 * and fills it. Filling clones the hidden template row once per key in the model's item list,
 * initialises each through TimeLimitedGiftBagItem.SetData and asks the grid to lay them out.
 * Refresh refills whichever panel Show created last.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Activity;


public class TimeLimitedGiftBagWindow : MonoBehaviour
{

    public static GameObject instance;

    public GameObject prefabItem;
    public UILabel labelDescribe;
    public UILabel labelTime;
    private int modelId;
    private List<GameObject> cloneGameObject = new List<GameObject>();

    void Start()
    {
    }


    public static void Show(int id)
    {
        // No panel is created when the activity window has no parent.
        if (Window_Activites.GetParent() == null)
        {
            return;
        }
        instance = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Activity/TimeLimitedGiftBagPanel"));
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        // modelId is set before setContent because setContent fetches the model by it.
        instance.GetComponent<TimeLimitedGiftBagWindow>().modelId = id;
        instance.GetComponent<TimeLimitedGiftBagWindow>().setContent();
    }

    public static void Refresh()
    {
        if (instance != null)
        {
            instance.GetComponent<TimeLimitedGiftBagWindow>().setContent();
        }
    }


    /// <summary>
    /// Clears earlier clones before cloning again, so each refresh shows one row per current key.
    /// </summary>
    private void setContent()
    {
        prefabItem.transform.parent.parent.GetComponent<UIPanel>().depth =(int)Window_Activites.leftScoreViewDepth;
        TimeLimitedGiftBagModel model = TimeLimitedGiftBagModel.GetOne(modelId);
        for (int i = 0; i < cloneGameObject.Count; i++)
        {
            Destroy(cloneGameObject[i]);
        }
        cloneGameObject.Clear();

        foreach (KeyValuePair<int, string> item in model.GetItemListData())
        {
            GameObject go = Instantiate(prefabItem);
            // Clones start named by key, e.g. "5", then SetData renames them by state to "5y" or
            // "0c5".
            go.name = item.Key + "";
            go.transform.parent = prefabItem.transform.parent;

            // Kept off-screen until the grid repositions children.
            go.transform.localPosition = new Vector3(4000, 2000);
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.SetActive(true);
            cloneGameObject.Add(go);
            go.GetComponent<TimeLimitedGiftBagItem>().SetData(modelId, item.Key);


        }
        prefabItem.SetActive(false);
        // Setting repositionNow makes the UIGrid re-lay out its children on its next update, which
        // also moves the parked clones.
        prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        labelTime.text = model.GetTimeString();
        labelDescribe.text = model.GetDescription();   
    }

}
