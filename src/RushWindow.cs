/*
 * Lists rush-activity tasks in an activity window. Show instantiates the window under the
 * activities parent, sets the model id and builds the content; Refresh rebuilds the last instance.
 * Each build destroys the old clones and creates one RushItem per entry of RushDaJiangModel's item
 * list. It then fills the time, description and target labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Activity;

public class RushWindow : MonoBehaviour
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
        // Sets the list panel's depth to the activities window's value on every build.
        p.depth = Window_Activites.leftScoreViewDepth;

        RushDaJiangModel m = RushDaJiangModel.GetOne(modelId);

        for (int i = 0; i < cloneGameObject.Count; ++i)
        {
            GameObject.Destroy(cloneGameObject[i]);
        }
        cloneGameObject.Clear();

        foreach(KeyValuePair<int,string> item in m.GetItemListData()){
            GameObject tempGo = GameObject.Instantiate(prefabItem) as GameObject;
            // Named by entry key. RushItem.SetData renames each row by its state afterwards.
            tempGo.name = item.Key.ToString();
            tempGo.transform.parent = prefabItem.transform.parent;
            // Placed far out of view until the grid repositions it.
            tempGo.transform.localPosition = new Vector3(4000, 2000, 0);
            tempGo.transform.localScale = Vector3.one;
            tempGo.transform.localEulerAngles = Vector3.zero;
            tempGo.SetActive(true);
            cloneGameObject.Add(tempGo);
            tempGo.GetComponent<RushItem>().SetData(modelId,item.Key);
        }
        
        // Hides the template so it is not laid out. Later builds clone it inactive, hence the
        // activation above.
        prefabItem.SetActive(false);
        prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        
        labelTime.text = m.GetTimeString();
        labelDescribe.text = m.GetDescription();
        labelTips2.text = m.GetTargetNum().ToString();
    }

    public static void Show(int id)
    {
        // Returns without creating anything when there is no activities parent.
        if (Window_Activites.GetParent() == null)
        {
            return;
        }
        instance = Object.Instantiate(Resources.Load<GameObject>("Activity/RushDaJiang")) as GameObject;
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<RushWindow>().modelId = id;
        instance.GetComponent<RushWindow>().setContent();
    }

    public static void Refresh()
    {
        if (instance != null)
        {
            instance.GetComponent<RushWindow>().setContent();
        }
    }
}
