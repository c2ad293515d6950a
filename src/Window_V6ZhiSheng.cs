/*
 * Shows one activity's picture inside the activities content area, loading the image from the
 * model's picUrl via a coroutine. Clicking the picture closes the activities window and opens the
 * mall with argument 2.
 */
using UnityEngine;
using Demo.Common.Activity;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using Demo.Buyu.Logic;
using Demo.Common.Controller;
public class Window_V6ZhiSheng : MonoBehaviour {

	public static GameObject instance = null;

	public UITexture V6ZhiShengImg;

	public static Window_V6ZhiSheng GetOne()
	{
		if(instance==null)return null;
		return instance.GetComponent<Window_V6ZhiSheng>();
	}

	 
	public static void Show(int id)
	{
		// A new panel is created on every call and instance is overwritten; the activities window
		// clears its content before calling this.
		instance = Instantiate(Resources.Load("Activity/V6ZhiShengPanel")) as GameObject;
		instance.transform.parent = Window_Activites.GetParent();
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localScale = Vector3.one;
		instance.transform.localEulerAngles = Vector3.zero;
		instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
		instance.GetComponent<UIPanel>().sortingOrder = 400;

		GetOne().StartCoroutine(FileUtil.LoadImage(V6ZhiShengModel.GetOne(id).picUrl,GetOne().V6ZhiShengImg));
		UIEventListener.Get(GetOne().V6ZhiShengImg.gameObject).onClick = GetOne().OnV6ZhiShengImgClick;
	}

	private void OnV6ZhiShengImgClick(GameObject go)
	{
		// The activities window must be closed first; destroying it also destroys this panel, its
		// child.
		Window_Activites.GetOne().OnClose(null);
		Demo.Common.View.Window_Mall.show(2);
	}
}
