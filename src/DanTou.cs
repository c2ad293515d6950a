/*
 * Flies a bomb sprite along an arc from a start point to a target and then destroys it. Either
 * Show overload spawns the prefab, stores startPos, endPos and an optional fish, and picks a
 * sprite name from type. Start then builds a three-point path and hands it to iTween, which calls
 * destroy after one second. destroy reactivates the stored fish, if any, before removing the bomb.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Buyu.View;
using Demo.Lib;
using Demo.Common.Model;

public class DanTou : MonoBehaviour 
{
    private static GameObject instance = null;

    public UISprite spriteDanTou;
    private Vector3 startPos;
    private Vector3 endPos;
    private GameObject fishObj;

	void Start()
	{
        // The middle point sits halfway across and 100 units above the target, so start (0, 0) and
        // end (200, 300) give an apex of (100, 400).
        List<Vector3> tempVector3 = new List<Vector3>();
        tempVector3.Add(new Vector3(startPos.x, startPos.y, 0));
        tempVector3.Add(new Vector3((startPos.x + endPos.x)/2, endPos.y + 100, 0));
        tempVector3.Add(new Vector3(endPos.x, endPos.y, 0));

        Hashtable args = new Hashtable();
        args.Add("path", tempVector3.ToArray());
        args.Add("isLocal", true);
        args.Add("easetype", iTween.EaseType.linear);
        args.Add("time", 1f);
        args.Add("movetopath", false);
        // orienttopath turns the sprite to follow the direction of travel as it moves.
        args.Add("orienttopath", true);
        args.Add("looktime", .05f);
        args.Add("lookahead", .05f);
        args.Add("oncomplete", "destroy");
        args.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, args);
	}
    private void destroy()
    {
        if (fishObj != null)
        {
            fishObj.SetActive(true);
        }
        Destroy (gameObject);
	}

    public static void Show(GameObject fish, uint userId, int type)
    {
        // Launches from the firing user's pit position and ends at the fish's local position. The
        // fish is kept so destroy can set it active on arrival.
        Pao pao = Pao.GetUserPao(userId);
        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_DanTou) as GameObject;

        instance = GameObject.Instantiate(resPrefab) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
        instance.transform.localPosition = new Vector3(pao.PitX, pao.PitY);
        instance.transform.localScale = Vector3.one;
        Vector3 toPos = fish.transform.localPosition;
        instance.GetComponent<DanTou>().startPos = instance.transform.localPosition;
        instance.GetComponent<DanTou>().endPos = toPos;
        instance.GetComponent<DanTou>().fishObj = fish;
        // Types 0 to 4 select a sprite; any other value keeps the prefab's own sprite.
        if (type == 0)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_94";
        }
        else if (type == 1)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_99";
        }
        else if (type == 2)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_100";
        }
        else if (type == 3)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_101";
        }
        else if (type == 4)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_102";
        }
        SoundCommon.PlayBombDown();
    }
    public static void Show(Vector3 endPos, Vector3 startPos, int type)
    {
        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_DanTou) as GameObject;

        instance = GameObject.Instantiate(resPrefab) as GameObject;
        // This overload looks up a shorter node path, starts from a given point and turns the
        // child named Sprite to (0, 90, 90).
        instance.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
        instance.transform.localPosition = startPos;
        instance.transform.localScale = Vector3.one;
        instance.transform.Find("Sprite").localEulerAngles = new Vector3 (0, 90, 90);
        instance.GetComponent<DanTou>().startPos = instance.transform.localPosition;
        instance.GetComponent<DanTou>().endPos = endPos;
        instance.GetComponent<DanTou>().fishObj = null;
        // Accepts either 1 to 4 or 99 to 102 for the same four sprites, and type 0 has no mapping
        // here. fishObj is null, so destroy only removes the bomb.
        if (type == 1 || type == 99)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_99";
        }
        else if (type == 2 || type == 100)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_100";
        }
        else if (type == 3 || type == 101)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_101";
        }
        else if (type == 4 || type == 102)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_102";
        }
        SoundCommon.PlayBombDown();
    }
}
