/*
 * Shows a burst of coins. Show spawns the effect at a position and plays staggered coin sounds.
 * Start, which runs after Show has set num, launches num coin copies 0.05 s apart along spline
 * paths and removes the effect a fixed time later. Each coin destroys itself when its flight ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using System;

public class LuoJinbi : MonoBehaviour {
    public GameObject jinbiGO = null;
    public int num = 0;
	// Use this for initialization
	void Start () {
        jinbiGO.SetActive(false);
        // The lifetime covers the last launch plus its flight: num 10 gives 2.5 s, while the last
        // coin starts at 0.45 s and flies for 1.5 s.
        float time = num * 0.05f + 2;
        for (int i = 0;i < num;i++)
        {
            StartCoroutine(FlyCoin(i * 0.05f));
        }
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(destroySelf), time, string.Empty);
    }

    public static void Show(int num,Vector3 pos)
    {
        UnityEngine.Object luojinbi = ResManager.getOne().Load(ResKey.Buyu_LuoJinBi, "");
        GameObject tmp = GameObject.Instantiate(luojinbi as GameObject);
        tmp.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", "", true).transform;
        tmp.transform.localPosition = pos;
        tmp.transform.localEulerAngles = new Vector3(0, 0, 0);
        tmp.transform.localScale = new Vector3(1, 1, 1);
        tmp.GetComponent<LuoJinbi>().num = num ;
        // Plays one sound per 2.5 coins, rounded up, 0.15 s apart: num 5 gives 2 sounds and num 6
        // gives 3.
        for (int i = 0;i < (num/2.5f);i++ )
        {
            SoundCommon.PlayCoin0(i * 0.15f);
        }
    }

    void destroySelf()
    {
        GameObject.Destroy(this.gameObject);
    }

    IEnumerator FlyCoin(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject jinbi = GameObject.Instantiate(this.jinbiGO);
        jinbi.SetActive(true);
        jinbi.transform.parent = this.transform ;
        jinbi.transform.localEulerAngles = new Vector3(0, 0, 0);
        jinbi.transform.localPosition = new Vector3(0, 0);
        jinbi.transform.localScale = new Vector3(1, 1, 1);
        // The integer Random.Range excludes its upper bound, so the start frame is 0 to 8.
        jinbi.GetComponent<Demo.Common.View.PlaySequenceFrame>().startOffset = UnityEngine.Random.Range(0,9);

        int offsetX = UnityEngine.Random.Range(-80, 80);
        int offsetY = UnityEngine.Random.Range(30, 80);
        int maxY = UnityEngine.Random.Range(180, 220);

        // The path rises, arcs to a random peak, rests on a repeated landing point and then drops
        // to y -300. offsetX / 2 is integer division.
        List<Vector3> pointList = new List<Vector3>();
        pointList.Add(new Vector3(0, 0));
        pointList.Add(new Vector3(0, 60));
        pointList.Add(new Vector3(offsetX / 2, maxY));
        pointList.Add(new Vector3(offsetX, offsetY));
        pointList.Add(new Vector3(offsetX, offsetY));
        pointList.Add(new Vector3(offsetX, offsetY));
        pointList.Add(new Vector3(offsetX / 2, 0));
        pointList.Add(new Vector3(0, -300));

        LTDescr pdes = LeanTween.moveSplineLocal(jinbi, pointList.ToArray(), 1.5f).setEase(LeanTweenType.linear).setOnComplete(jinbiFinish, jinbi);
    }
    void jinbiFinish<T>(T go)
    {
        GameObject.Destroy(go as GameObject);
    }
}
