/*
 * Plays the boss-arrival banner and switches the scene into and out of boss mood. One banner
 * object is kept in the static instance; preInstantiate creates it ahead of time or the first Show
 * does, and later Shows reactivate it. Show sets fishType and calls Start1, which picks the
 * matching child, plays the sound and starts lateDead. After 5.8 seconds lateDead calls Come,
 * which dims the background and starts boss music only while bossCome is set. Go clears that flag
 * and restores the colour and music.
 */
using System.Collections;
using UnityEngine;
using Demo;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu;
using Demo.Buyu.View;

public class BossLaiXi : MonoBehaviour 
{
    private static GameObject instance = null;
    private FishType fishType;

    public GameObject caishen, zhangyu, jixieyu, shirenyu, binglong, anyezhuzai;

	/// <summary>
	/// Show calls this on every display, not Unity, so the child selection reruns when the banner
	/// is reused. A fish type outside these six leaves all children hidden.
	/// </summary>
	void Start1()
	{
        caishen.SetActive (false);
        zhangyu.SetActive (false);
        jixieyu.SetActive (false);
        shirenyu.SetActive (false);
        binglong.SetActive (false);
        anyezhuzai.SetActive (false);

        if (fishType == FishType.Fish_CaiShen) {
            caishen.SetActive (true);
        } else if (fishType == FishType.Fish_ZhangYu) {
            zhangyu.SetActive (true);
        } else if (fishType == FishType.Fish_JixieBoss) {
            jixieyu.SetActive (true);
        } else if (fishType == FishType.Fish_ShiRenYu) {
            shirenyu.SetActive (true);
        } else if (fishType == FishType.Fish_BingLong) {
            binglong.SetActive (true);
        } else if (fishType == FishType.Fish_AnYeZhuZai) {
            anyezhuzai.SetActive (true);
        }

        SoundCommon.PlayBossLaixi();
		StartCoroutine (lateDead ());
	}

	IEnumerator lateDead()
	{
        BGMAudio.turnDownBGMVolume();
        yield return new WaitForSeconds(5.8f);
        Come();
        // The banner is only deactivated, so isShowing reads activeSelf and the next Show reuses
        // it.
        gameObject.SetActive(false);
    }

    public static void Clear()
    {
        Destroy(instance);
        instance = null;
    }
    public static void preInstantiate()
    {
        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_BossLaiXi) as GameObject;

        instance = GameObject.Instantiate(resPrefab) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
        instance.transform.localPosition = new Vector3(960, 540, 0);
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.SetActive(false);
    }
    public static void Show(FishType fishType, bool force = false)
    {
        if (!Main.IsBuyuGaming())
        {
            return;
        }
        // Unless forced, no banner appears in the first 2 seconds of the scene or for a fish type
        // that FishBase does not currently hold. The buyu-gaming and WaterWave checks apply even
        // when forced.
        if (Scene.getPastTime() < 2 && !force)
        {
            return;
        }

        if(WaterWave.isYuChaoing()){
            return;
        }

        if (!force &&! FishBase.ContainsFishType(fishType))
        {
            return;
        }

        bossCome = true;
        if (instance == null)
        {
            GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_BossLaiXi) as GameObject;
            instance = GameObject.Instantiate(resPrefab) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
            instance.transform.localPosition = new Vector3(960, 540, 0);
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            // Reactivation must come before Start1, since Unity cannot start the lateDead
            // coroutine on an inactive object.
            instance.SetActive(true);
        }

        instance.GetComponent<BossLaiXi>().fishType = fishType;
        instance.GetComponent<BossLaiXi>().Start1();
    }
    public static bool isShowing()
    {
        return instance.activeSelf;
    }
    public static bool bossCome = false;
    public static void Come()
    {
        // If Go ran during the 5.8 second wait, the flag is already false and the dimming is
        // skipped.
        if (!bossCome)
        {
            return;
        }
        if (GOManager.getOne().Get("background", string.Empty, false) != null)
        {
            GOManager.getOne().Get("background", string.Empty, false).GetComponent<UISprite>().color = new Color(.5f, .5f, .5f);
            BGMAudio.startBossLaixi();
        }

    }
    public static void Go(int fishType)
    {
        // Only these six type ids end boss mode; any other id leaves the flag and music as they
        // are.
        if (fishType == 402 || fishType == 401 || fishType == 450 || fishType == 403 || fishType == 404 || fishType == 405)
        {
            if (GOManager.getOne().Get("background", string.Empty, false) != null)
            {
                GOManager.getOne().Get("background", string.Empty, false).GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
                BGMAudio.stopBossLaixi();
            }
            bossCome = false;
        }
    }
}
