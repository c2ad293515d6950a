/*
 * Shows a centred amount for three seconds unless the BaoFuLa effect is on screen. Show skips
 * spawning while BaoFuLa.isShowing is true, and Update destroys an existing one as soon as that
 * becomes true, so this effect gives way to it.
 */
using System.Collections;
using UnityEngine;
using Demo.Buyu.View;
using Demo.Lib;

public class YiWangDaJin : MonoBehaviour 
{
    public UILabel labelNum;
    private long num;

    public GameObject yiTuoJinBi;

	void Start()
	{
        labelNum.text = num.ToString();

		StartCoroutine (lateDead ());
	}

	IEnumerator lateDead()
	{
        yield return new WaitForSeconds(3f);
		Destroy(gameObject);
	}
	
	void Update()
	{
        if (BaoFuLa.isShowing())
        {
            Destroy(gameObject);
        }
	}

    public static void Show(long num)
    {
        if (BaoFuLa.isShowing())
        {
            return;
        }
        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_YiWangDaJin) as GameObject;

        // No static reference is kept, so several of these can be on screen at once.
        GameObject instance = GameObject.Instantiate(resPrefab) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
        instance.transform.localPosition = new Vector3(960, 540, 0);
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;

        instance.GetComponent<YiWangDaJin>().num = num;
    }
}
