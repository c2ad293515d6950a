/*
 * Panel listing upcoming activities. Show loads the prefab under the activities window, raises its
 * depth and sorting order, and calls SetInfo. SetInfo destroys the previous rows and clones the
 * hidden template once per entry in the HuoDongYugGaoModel for that id, setting each row's time
 * and name.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.Activity;
using Demo.Common.View;

public class Window_ActivitesForeshow : MonoBehaviour
{
    public static GameObject instance = null;
    public GameObject mForeshow;

    private UIGrid mGrid;

    private List<GameObject> foreshowList = new List<GameObject>();

    public static Window_ActivitesForeshow GetOne()
    {
        if (instance == null)//为空不实例化
            return null;

        return instance.GetComponent<Window_ActivitesForeshow>();//实例化
    }

    void OnEnable()
    {
        // Unity runs OnEnable during Instantiate for an active prefab, so mGrid is found before
        // Show calls SetInfo.
        mGrid = Global.FindChild<UIGrid>(transform, "Grid");
    }

    public static void Show(int id)
    {
        instance = Instantiate(Resources.Load("Activity/ActivitesForeshowPanel")) as GameObject;
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;
        GetOne().SetInfo(id);
    }

    private void SetInfo(int id)
    {
        // Rows from an earlier SetInfo on this instance are destroyed before the list is rebuilt.
        for (int i = 0; i < foreshowList.Count; ++i)
        {
            Destroy(foreshowList[i]);
        }

        foreshowList.Clear();
        mForeshow.SetActive(false);
        // Names and times are parallel lists read with the same index. The name count sets the
        // number of rows, so the time list needs at least as many entries.
        for (int i = 0; i < HuoDongYugGaoModel.GetOne(id).activitysName.Count; ++i)
        {
            GameObject go = GameObject.Instantiate(mForeshow) as GameObject;
            go.SetActive(true);
            go.transform.parent = mGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;

            Global.FindChild<UILabel>(go.transform, "Label_Time").text = HuoDongYugGaoModel.GetOne(id).activitysTime[i];
            Global.FindChild<UILabel>(go.transform, "Label_Name").text = HuoDongYugGaoModel.GetOne(id).activitysName[i];

            foreshowList.Add(go);
        }

        mGrid.repositionNow = true;
    }
}
