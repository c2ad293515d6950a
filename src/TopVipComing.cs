/*
 * Announces a high-VIP user with a banner, throttled per user and limited to one banner at a time.
 * Show checks the game mode, level, scene time and canShow. It then spawns the banner and stores
 * the level and nickname, or, if one is already up, retries itself after 5 seconds. Start turns on
 * the animation for the level, hides its info panel after that animation's time and clears the
 * banner after 5 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Buyu;
using Demo.Common.Model;

public class TopVipComing : MonoBehaviour 
{
    private static GameObject instance = null;
    private int vipLv;
    private string userNick;
    public GameObject[] vipAnimations;
    public static Dictionary<uint, long> userShowedMap = new Dictionary<uint, long>();
    /// <summary>
    /// One duration per animation, indexed by vipLv minus 6; level 8 uses index 2 and hides the
    /// info after 3 seconds.
    /// </summary>
    float[] animateTime = new float[]{3f,2.5f,3f,3.4f,3.53f};

	void Start()
	{
        foreach(GameObject go in vipAnimations){
            go.SetActive(false);
        }
        int index = vipLv-6;
        vipAnimations [index].SetActive (true);
        vipAnimations [index].transform.Find ("Info/LabelUserNick").GetComponent<UILabel> ().text = userNick;
        GlobalTaskQueue.AddTask(delegate
        {
          vipAnimations [vipLv - 6].transform.Find ("Info").gameObject.SetActive (false);
        }, animateTime[index]);
        GlobalTaskQueue.AddTask(delegate
        {
          Clear();
        }, 5);
	}

    public static void Clear()
    {
        Destroy(instance);
        instance = null;
    }

    public static bool canShow(uint userId)
    {
        // User id 0 is never throttled or recorded.
        if (userId == 0)
        {
            return true;
        }
        // DateTime ticks are 100 nanoseconds, so 3000000000 ticks is 300 seconds. A user's time is
        // stored only on the first call, and later calls pass only once 300 seconds have elapsed
        // since it.
        long tick = DateTime.Now.Ticks;

        if (userShowedMap.ContainsKey(userId))
        {
            if (tick - userShowedMap[userId] > 3000000000L)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            userShowedMap[userId] = tick;
            return true;
        }
    }

    public static void Show(int vipLv, string userNick, uint userId = 0)
    {
        if (Game.GetOne().isPlayingDaJiangType() || Game.GetOne().isPlayingDuiKangJinBiType())
        {
            return;
        }
        if (vipLv < 6)
        {
            return;
        }
        if (!Main.IsBuyuGaming())
        {
            return;
        }
        if (Scene.getPastTime() < 2)
        {
            return;
        }
        if (!canShow(userId))
        {
            return;
        }

        if (instance == null)
        {
            GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_TopVipComing) as GameObject;
            instance = GameObject.Instantiate(resPrefab) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
            instance.transform.localPosition = new Vector3(960, 540, 0);
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<TopVipComing>().vipLv = vipLv;
            instance.GetComponent<TopVipComing>().userNick = userNick;
        }
        else
        {
            // Dropping the user's stored time lets canShow pass, and record it again, when the
            // retry runs.
            userShowedMap.Remove(userId);
            GlobalTaskQueue.AddTask(delegate
            {
                Show(vipLv, userNick, userId);
            }, 5);
        }

    }
    public static bool isShowing()
    {
        // No banner counts as not showing.
        return instance != null && instance.activeSelf;
    }
}
