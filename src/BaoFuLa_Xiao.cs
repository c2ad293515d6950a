/*
 * Shows a small fixed number at a caller-given position for three seconds. Show spawns the prefab
 * under the Water node and stores num, which Start copies into the label once. lateDead then
 * clears the static instance and destroys the object, so isShowing turns false.
 */
using System.Collections;
using UnityEngine;
using Demo.Buyu.View;
using Demo.Lib;

public class BaoFuLa_Xiao : MonoBehaviour 
{
    private static GameObject instance = null;
    private long num;
    public UILabel labelNum;

	void Start()
	{
        labelNum.text = num.ToString();

		StartCoroutine (lateDead ());
	}

	IEnumerator lateDead()
	{
        yield return new WaitForSeconds(3f);
        instance = null;
        Destroy(gameObject);
	}

    public static void Show(long num, Vector3 pos)
    {
        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_BaoFuLa_Xiao) as GameObject;

        instance = GameObject.Instantiate(resPrefab) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
        // pos is a local position under the Water node, unlike the fixed centre used by the larger
        // variant.
        instance.transform.localPosition = pos;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;

        instance.GetComponent<BaoFuLa_Xiao>().num = num;
    }
    public static bool isShowing()
    {
        return instance != null;
    }
}
