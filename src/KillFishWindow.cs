/*
 * Lists kill-fish tasks in an activity window. Show instantiates the window under the activities
 * parent, stores the model id and builds the content. Refresh rebuilds the instance Show created
 * last. Each build destroys the earlier clones and clones the row prefab once per entry of the
 * model's item list. Each clone gets the model id and the entry key, and the header labels are
 * then filled from KillFishModel.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Activity;

public class KillFishWindow : MonoBehaviour
{
    public static GameObject instance;
    public  GameObject prefabItem;
    public UILabel labelTips1;
    public UILabel labelTips2;
    public UILabel labelDescribe;
    public UILabel labelTime;
    private int modelId;
    private List<GameObject> cloneGameObject = new List<GameObject> ();

    void Start()
    {
    }

    private void setContent()
    {
        UIPanel p = prefabItem.transform.parent.parent.GetComponent<UIPanel>();
        p.depth = Window_Activites.leftScoreViewDepth;

        KillFishModel m = KillFishModel.GetOne(modelId);

        for (int i = 0; i < cloneGameObject.Count; ++i)
        {
            GameObject.Destroy(cloneGameObject[i]);
        }
        cloneGameObject.Clear();

        // Clones are named by a running count from 1, not by entry key, so three entries give "1",
        // "2" and "3".
        int j = 0;
        foreach (KeyValuePair<int, string> kvp in m.GetItemListData())
        {
            j++;
            GameObject tempGo = GameObject.Instantiate(prefabItem) as GameObject;
            tempGo.name = j.ToString();
            tempGo.transform.parent = prefabItem.transform.parent;
            // Placed far out of view until the grid repositions it.
            tempGo.transform.localPosition = new Vector3(4000, 2000, 0);
            tempGo.transform.localScale = Vector3.one;
            tempGo.transform.localEulerAngles = Vector3.zero;
            // After the first build the prefab is inactive, so its clones start inactive and must
            // be activated here.
            tempGo.SetActive(true);
            cloneGameObject.Add(tempGo);
            tempGo.GetComponent<KillFishTaskItem>().SetData(modelId, kvp.Key);
        }
        
        prefabItem.SetActive(false);
        prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        
        labelTime.text = m.GetTimeString();
        labelDescribe.text = m.GetDescription();
        labelTips2.text = m.GetTargetNum().ToString();
    }

    public static void Show(int id)
    {
        // Returns without creating anything when there is no activities parent to attach to.
        if (Window_Activites.GetParent() == null)
        {
            return;
        }
        instance = Object.Instantiate(Resources.Load<GameObject>("Activity/KillFishWindow")) as GameObject;
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<KillFishWindow>().modelId = id;
        instance.GetComponent<KillFishWindow>().setContent();
    }

    public static void Refresh()
    {
        if (instance != null)
        {
            instance.GetComponent<KillFishWindow>().setContent();
        }
    }
}
