/*
 * Spawns coin sprites that animate toward a target point on the 2D coin panel, then park them for
 * reuse. showCoin checks the spawn point, settles the coin count and calls GetOne once per coin
 * with a staggered delay. GetOne takes or creates an object, writes the path settings into its
 * JinbiFrame and starts it. delayStart waits for the stagger, then LeanTween moves the coin and
 * calls Disapear when it arrives.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Lib;


/// <summary>
/// Coin that flies from its spawn point to endPos. Up to 20 are kept for reuse, parked at x 3000.
/// The component of the JinbiFrame prefab (ResKey.Buyu_JinbiPrefab_Jinbi_Frame).
/// </summary>
public class JinbiFrame : MonoBehaviour {

    public static List<GameObject> JinbiPool = new List<GameObject>();
    public static void Clear()
    {
        foreach(var go in JinbiPool)
        {
            Destroy(go);
        }
        JinbiPool.Clear();
    }



    public Demo.Common.View.PlaySequenceFrame spriteJinbi;
    protected float speed = 0;
    protected Vector3 offset;
    public Vector3 endPos;
    float startDelay = 0;
	protected List<Vector3> pathPos = new List<Vector3>();
    bool isSelf = true;
    /// <summary>
    /// Plays the arrival sound only for the player's own coins, and stops the sequence-frame sprite
    /// before the coin is parked.
    /// </summary>
    void Disapear()
    {
        if(isSelf)
        {
            SoundCommon.PlayCoin0(0);
        }
        if (JinbiPool.Count < 20)
        {
            JinbiPool.Add(gameObject);
            gameObject.transform.localPosition = new Vector3(3000, 0, 0);

            spriteJinbi.enabled = false;

            // Cancels any LeanTween still attached, so a parked coin does not keep moving.
            LeanTween.cancel(gameObject);

        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Unity calls this for new coins, and GetOne calls it again for reused ones.
    /// </summary>
    void Start()
    {
        StartCoroutine(delayStart());
    }

    IEnumerator delayStart()
    {
        yield return new WaitForSeconds(startDelay);

        float time = 2.0f;
        Vector3 distance = endPos - transform.localPosition;
        // Duration grows with Manhattan distance. For example, dx = 400 and dy = -600 give 1000 *
        // 0.0015 = 1.5 seconds, which comes after an extra fixed 1.0 second LeanTween delay.
        time = (Mathf.Abs(distance.x)+Mathf.Abs(distance.y)) * 0.0015f;
        LeanTween.moveLocal(gameObject, endPos, time).setDelay(1.0f).setOnComplete(Disapear); ;
       
        spriteJinbi.enabled = true;
    }



    public static void GetOne(Vector3 v, Vector3 endPos, Vector3 offset, bool isSelf = true, float delay = 0)
    {

        bool newOne = false;
        GameObject jinbi;
        if (JinbiPool.Count > 0)
        {
            jinbi = JinbiPool[0];
            JinbiPool.RemoveAt(0);

        }
        else
        {
            newOne = true;
            GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_JinbiPrefab_Jinbi_Frame) as GameObject;
            jinbi = (GameObject)Instantiate(prefab);
            jinbi.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/JinbiPanel").transform;
            jinbi.name = "jinbi";
            jinbi.transform.localEulerAngles = Vector3.zero;
            jinbi.transform.localScale = Vector3.one;
        }




        // Set for new and reused coins alike, so every flight starts from v.
        jinbi.transform.localPosition = v;
        var jinbiComponent = jinbi.GetComponent<JinbiFrame>();
        jinbiComponent.offset = offset;
        jinbiComponent.endPos = endPos;
        jinbiComponent.isSelf = isSelf;
        jinbiComponent.startDelay = delay;
        if (!newOne)
        {
            jinbiComponent.Start();
        }

        // The spawn sound plays once per coin, so a showCoin call with five coins plays it five
        // times.
        if(isSelf)
        {
            SoundCommon.PlayCoin(0);
        }


    }

    public static void showCoin(Vector3 v, UnityEngine.Vector3 endPos, int num, bool showScore, bool isSelf, int solidNum, long score)
    {

        // Spawn points outside the range 0 to 1920 by 0 to 1080 are dropped.
        if (v.x > 1920 || v.x < 0 || v.y > 1080 || v.y < 0)
        {
            return;
        }

        // A nonzero solidNum replaces num as it is. Otherwise num is clamped to the range 2 to 5,
        // so 1 gives 2 and 9 gives 5. A negative solidNum spawns nothing.
        if (solidNum != 0)
        {
            num = solidNum;
        }
        else
        {
            num = Mathf.Max(2, num);
            num = Mathf.Min(5, num);
        }

        Vector3 offset = Vector3.zero;
        for (int i = 0; i < num; i++)
        {
            // Coin i waits i * 0.25 seconds, so five coins start at 0, 0.25, 0.5, 0.75 and 1.0
            // seconds.
            GetOne(v, endPos, offset, isSelf, i*0.25f);
        }
    }
}
