/*
 * Lists login-reward tasks in an activity window. Show instantiates the window under the
 * activities parent, sets the model id and builds the content; Refresh rebuilds the last instance.
 * Each build destroys the previous row clones and creates one LoginRewardItem per entry of the
 * model's item list, passing the model id and entry key. It then fills the time, description and
 * target labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Activity;

public class LoginRewardWindow : MonoBehaviour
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

    /// <summary>
    /// Rebuilds everything each time, so repeated calls leave only the latest rows.
    /// </summary>
    public void setContent()
    {
        UIPanel p = prefabItem.transform.parent.parent.GetComponent<UIPanel>();
        p.depth = Window_Activites.leftScoreViewDepth;

        LoginRewardModel m = LoginRewardModel.GetOne(modelId);

        for (int i = 0; i < cloneGameObject.Count; ++i)
        {
            GameObject.Destroy(cloneGameObject[i]);
        }
        cloneGameObject.Clear();

        foreach(KeyValuePair<int,string> item in m.GetItemListData()){
            GameObject tempGo = GameObject.Instantiate(prefabItem) as GameObject;
            tempGo.transform.parent = prefabItem.transform.parent;
            // A clone is named by its entry key, so key 12 gives "12". LoginRewardItem.SetData
            // then renames the row by its state.
            tempGo.name = item.Key.ToString();
            tempGo.transform.localPosition = new Vector3(4000, 2000, 0);
            tempGo.transform.localScale = Vector3.one;
            tempGo.transform.localEulerAngles = Vector3.zero;
            tempGo.SetActive(true);
            cloneGameObject.Add(tempGo);
            tempGo.GetComponent<LoginRewardItem>().SetData(modelId,item.Key);
        }
        
        // Hides the template after cloning so it is not laid out as a row. Later builds clone it
        // inactive, which is why each clone is activated above.
        prefabItem.SetActive(false);
        prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        
        labelTime.text = m.GetTimeString();
        labelDescribe.text = m.GetDescription();
        labelTips2.text = m.GetTargetNum().ToString();
    }

    public static void Show(int id)
    {
        if (Window_Activites.GetParent() == null)
        {
            return;
        }
        instance = Object.Instantiate(Resources.Load<GameObject>("Activity/LoginReward")) as GameObject;
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<LoginRewardWindow>().modelId = id;
        instance.GetComponent<LoginRewardWindow>().setContent();
    }


    public static void Refresh()
    {
        if (instance != null)
        {
            instance.GetComponent<LoginRewardWindow>().setContent();
        }
    }
}
