/*
 * Shows a centred win amount that counts up and removes itself after 4.5 seconds. Show ignores
 * amounts of zero or below, spawns the prefab under the Water node, sets num and plays the unlock
 * sound. Update ramps the label toward num, and lateDead clears the static instance before
 * destroying the object.
 */
using System;
using System.Collections;
using UnityEngine;
using Demo.Buyu.View;
using Demo.Lib;
using Demo.Common.Model;

public class FaDaCaiLe : MonoBehaviour 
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
            long t = (long)UnityEngine.Random.Range((num - currentNum) / 10, (num - currentNum) / 3);
            // With a gap of 9 the bounds are 0 and 3, and a drawn step of 0 is replaced by 3 so
            // the count never stalls.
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
        instance = null;
		Destroy (gameObject);
	}

    public static void Show(long num)
    {
        if (num <= 0)
        {
            return;
        }
        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_FaDaCaiLe) as GameObject;

        instance = GameObject.Instantiate(resPrefab) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
        instance.transform.localPosition = new Vector3(960, 540, 0);
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;

        instance.GetComponent<FaDaCaiLe>().num = num;

        SoundCommon.PlayUnlockPaoSuccess();
    }
    public static bool isShowing()
    {
        return instance != null;
    }
}
