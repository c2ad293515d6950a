/*
 * Plays a short lamp effect at a user's seat and removes it after three seconds. Show uses the
 * position above the user's cannon when Director finds a pit for that user, and the origin
 * otherwise. It then spawns the prefab under the Water node and plays the call-fish sound, and
 * Start begins the destroy coroutine.
 */
using System.Collections;
using UnityEngine;
using Demo.Buyu.View;
using Demo.Buyu.Controller;
using Demo.Lib;
using Demo.Common.Model;

public class ShenDengSRY : MonoBehaviour
{
    private static GameObject instance = null;

    IEnumerator destroy()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }

	void Start()
	{
        StartCoroutine(destroy());
	}

    public static void Show(uint userId)
    {
        Vector3 startPos;
        startPos = new Vector3();
        if (Director.GotUserPit(userId) != null)
        {
            startPos = Pao.GetUserPao(userId).GetPaoUpPos();
        }

        GameObject resPrefab = ResManager.getOne().Load(ResKey.Buyu_FX_ShenDengSRY) as GameObject;

        instance = GameObject.Instantiate(resPrefab) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
        instance.transform.localPosition = startPos;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;

        SoundCommon.PlayCallFishOut();
    }
}
