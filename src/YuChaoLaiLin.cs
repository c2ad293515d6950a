/*
 * Spawns a banner at local position (960, 540) under the Water node that destroys itself after 3.5
 * s; each Show also calls FishBase.Kuaidianpao.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YuChaoLaiLin : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(lateDead());
	}
	
	IEnumerator lateDead()
	{
		yield return new WaitForSeconds(3.5f);
		Destroy(gameObject);
	}
	
	public static void Show()
	{
		GameObject prefab = Demo.Lib.ResManager.getOne().Load(Demo.Lib.ResKey.Buyu_YuChaoLaiLin) as GameObject;
		GameObject obj = GameObject.Instantiate (prefab) as GameObject;
		obj.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
		obj.transform.localPosition = new Vector3(960, 540, 0);
		obj.transform.localScale = Vector3.one;
		obj.transform.localEulerAngles = Vector3.zero;
        Demo.Buyu.View.FishBase.Kuaidianpao();
	}
}
