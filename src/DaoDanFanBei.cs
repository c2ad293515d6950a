/*
 * Shows a gold amount counting up beside a multiplier at a given position, then removes itself
 * after 6.3 seconds through GlobalTaskQueue. Show rejects a multiplier of 1 or less and a
 * non-positive amount. It then spawns the prefab, stores num, multi and endPos, and moves the
 * object to endPos.
 */
using System;
using System.Collections;
using UnityEngine;
using Demo.Buyu.View;
using Demo.Lib;

public class DaoDanFanBei : MonoBehaviour 
{
    private static GameObject instance = null;
    private long num;
    private int multi = 1;
    public UILabel labelGoldNum;
    public UILabel labelMulti;
    private long currentNum;
    private int lastMulti;

    Vector3 endPos = Vector3.zero;

	void Start()
	{
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(lateDead), 6.3f);
	}

    void moveToEnd()
    {
        Hashtable args = new Hashtable();
        args.Add("isLocal", true);
        args.Add("x", endPos.x);
        args.Add("y", endPos.y);
        args.Add("time", .5f);
        iTween.MoveTo(gameObject, args);
    }


	void lateDead()
	{
        instance = null;
        Destroy(gameObject);
    }
	
	void Update()
	{
        if (currentNum <= num)
        {
            // Same count-up as the other win effects: a random step of a tenth to a third of the
            // remaining gap, or 3 once the gap is under 10.
            long t = (long)UnityEngine.Random.Range((num - currentNum) / 10, (num - currentNum) / 3);
            currentNum += (t == 0 ? 3 : t);
            labelGoldNum.text = currentNum.ToString();
        }
        else
        {
            labelGoldNum.text = num.ToString();
        }
        // lastMulti starts at 0 and Show only passes values above 1, so the first frame always
        // writes the multiplier label.
        if (lastMulti != multi)
        {
            labelMulti.text = multi.ToString();
            lastMulti = multi;
        }
	}
    public static void Show(int multi, long num, Vector3 endPos)
    {
        if (multi <= 1 || num <= 0)
        {
            return;
        }
        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_DaoDanFanBei) as GameObject;

        instance = GameObject.Instantiate(resPrefab) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
        instance.transform.localPosition = new Vector3(960, 540, 0);
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;

        instance.GetComponent<DaoDanFanBei>().num = num;
        instance.GetComponent<DaoDanFanBei>().multi = multi;
        instance.GetComponent<DaoDanFanBei>().endPos = endPos;
        instance.transform.localPosition = endPos;
    }
    public static bool isShowing()
    {
        return instance != null;
    }
}
