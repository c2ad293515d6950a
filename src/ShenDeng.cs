/*
 * Animates a lamp from the calling player's seat to a fish, which then appears in two steps. Show
 * hides the fish, picks a start point and spawns the lamp, which Start moves to the fish's local
 * position over one second with easeOutCubic. On arrival, destroy reactivates the fish and hides
 * the lamp. Half a second later, showFishBody enables the fish's body object and destroys the
 * lamp.
 */
using System.Collections;
using UnityEngine;
using Demo.Buyu.View;
using Demo.Buyu.Controller;
using Demo.Lib;
using Demo.Common.Model;

public class ShenDeng : MonoBehaviour
{
    private static GameObject instance = null;

    private Vector3 startPos;
    private Vector3 endPos;
    private GameObject fishObj;

	void Start()
	{
        Hashtable args = new Hashtable();
        args.Add("x", endPos.x);
        args.Add("y", endPos.y);
        args.Add("isLocal", true);
        args.Add("easetype", iTween.EaseType.easeOutCubic);
        args.Add("time", 1);
        args.Add("oncomplete", "destroy");
        args.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, args);
	}

    private void destroy()
    {
        fishObj.SetActive(true);
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(showFishBody), .5f);
        // Hiding instead of destroying keeps this component alive until showFishBody destroys it
        // half a second later.
        gameObject.SetActive(false);
	}

    void showFishBody(){
        fishObj.GetComponent<FishBase>().GetFishObj().SetActive (true);
        Destroy (gameObject);
    }

    public static void Show(GameObject fish)
    {
        uint userID = FishBase.lastCallFishUserId;
        fish.SetActive(false);
        Vector3 startPos;
        startPos = new Vector3();
        // The local player always starts from (715, 72). Another user starts from their pit only
        // if Director finds one, and from the origin otherwise.
        if (userID == UserInfo.Role.Id)
        {
            startPos = new Vector3(715f, 72f);
        }
        else if (Director.GotUserPit(userID) != null)
        {
            Pao pao = Pao.GetUserPao(userID);
            startPos = new Vector3(pao.PitX, pao.PitY);
        }

        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_ShenDeng) as GameObject;

        instance = GameObject.Instantiate(resPrefab) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
        instance.transform.localPosition = startPos;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<ShenDeng>().endPos = fish.transform.localPosition;
        instance.GetComponent<ShenDeng>().fishObj = fish;

        SoundCommon.PlayCallFishOut();
    }
}
