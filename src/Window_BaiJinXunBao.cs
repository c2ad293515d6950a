/*
 * Panel showing one promotional image for an activity. Show loads the prefab under the activities
 * window and starts a coroutine on the new instance that loads the model's picUrl into the
 * texture. It also makes the texture clickable; a click closes the activities window and opens the
 * mall.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Activity;

public class Window_BaiJinXunBao : MonoBehaviour
{
    public static GameObject instance = null;
    public UITexture BaiJinXunBaoImg;

    public static Window_BaiJinXunBao GetOne()
    {
        if (instance == null)//为空不实例化
            return null;

        return instance.GetComponent<Window_BaiJinXunBao>();//实例化
    }

    public static void Show(int id)
    {
        instance = Instantiate(Resources.Load("Activity/BaiJinXunBaoPanel")) as GameObject;
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;
        // The coroutine runs on the panel's own component, so it belongs to that instance and
        // stops if the panel is destroyed.
        GetOne().StartCoroutine(FileUtil.LoadImage(BaiJinXunBaoModel.GetOne(id).picUrl, GetOne().BaiJinXunBaoImg, false));
        UIEventListener.Get(GetOne().BaiJinXunBaoImg.gameObject).onClick = GetOne().OnBaiJinXunBaoImgClick;
    }

    private void OnBaiJinXunBaoImgClick(GameObject go)
    {
        Window_Activites.GetOne().OnClose(null);
        Window_Mall.show(20);
    }
}
