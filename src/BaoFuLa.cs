/*
 * Shows a centred number that counts up to a win amount, then removes itself. Show spawns the
 * prefab under the Water node and sets num before Unity runs Start or Update. lateDead hides the
 * label at 4.5 seconds and destroys the object a second later, clearing the static instance that
 * isShowing checks.
 */
using System;
using System.Collections;
using UnityEngine;
using Demo.Buyu.View;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Lib;

public class BaoFuLa : MonoBehaviour 
{
    private static GameObject instance = null;
    private long num;
    public UILabel labelNum;
    private long currentNum;

	void Start()
	{
		StartCoroutine (lateDead ());
	}
	
	void Update()
	{
        if (currentNum <= num)
        {
            // Each frame adds a random step between a tenth and a third of the remaining gap, so a
            // gap of 1000 gives 100 to 333. Under 10 both bounds are 0 and 3 is added instead.
            // Once the count passes num, the label is pinned to num.
            long t = (long)UnityEngine.Random.Range ((num - currentNum)/10, (num - currentNum)/3);
            currentNum += (t == 0 ? 3 : t);
            labelNum.text = currentNum.ToString();
        }
        else
        {
            labelNum.text = num.ToString();
        }
	}

	IEnumerator lateDead()
	{
		yield return new WaitForSeconds (4.5f);
        labelNum.gameObject.SetActive(false);

        yield return new WaitForSeconds(1f);
        instance = null;
		Destroy (gameObject);
	}

    public static void Show(long num)
    {
        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_BaoFuLa) as GameObject;

        instance = GameObject.Instantiate(resPrefab) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
        instance.transform.localPosition = new Vector3(960, 540, 0);
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;

        instance.GetComponent<BaoFuLa>().num = num;

        SoundCommon.PlayUnlockPaoSuccess();
    }
    public static bool isShowing()
    {
        return instance != null;
    }
}
