/*
 * Shows a floating number effect. Show spawns it at a local position under the Water node, and
 * Start writes num into the label and schedules destruction after 3 s. The effect is removed as
 * soon as BaoFuLa is showing, and Show does nothing while it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YiWangDaJin_Xiao : MonoBehaviour 
{
	
	private long num;
	public UILabel labelNum;
	// Use this for initialization
	void Start () 
	{
		// num is assigned by Show after Instantiate returns, and Start runs later, before the
		// first frame, so the label shows the passed value.
		labelNum.text = num+"";
		StartCoroutine(lateDead());
	}
	
	IEnumerator lateDead()
	{
		yield return new WaitForSeconds(3.0f);
		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update () 
	{
        // Checked every frame, so a BaoFuLa display ends the effect before its 3 s timer.
        if (BaoFuLa.isShowing())
        {
            Destroy(gameObject);
        }
	}
	
	public static void Show(long num,Vector3 pos)
	{
        if (BaoFuLa.isShowing())
        {
            return;
        }
		GameObject prefab = Demo.Lib.ResManager.getOne().Load(Demo.Lib.ResKey.Buyu_FX_YiWangDaJin_Xiao) as GameObject;
		GameObject obj = GameObject.Instantiate (prefab) as GameObject;
		obj.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
		obj.transform.localPosition = pos;
		obj.transform.localScale = Vector3.one;
		obj.transform.localEulerAngles = Vector3.zero;
		YiWangDaJin_Xiao bullet = obj.GetComponent<YiWangDaJin_Xiao>();
		bullet.num = num;
	}
}
