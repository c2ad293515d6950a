/*
 * Animates one announcement label. It starts 34 units below the bar, slides up into place in 0.3
 * seconds and holds until 5.3 seconds after the move began. It then calls back before sliding up
 * out, so the owner can start the next label while this one leaves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;

public class Window_NoticeLabel : UnityEngine.MonoBehaviour
{

	public IEnumerator StartNotice(string notice, UIEventListener.VoidDelegate canChangeCallBack)
    {
       
        gameObject.transform.localPosition = new UnityEngine.Vector3(0, -34, 0);
        gameObject.transform.GetComponent<UILabel>().text = notice;
 
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", 0.3f);
        args.Add("islocal", true);
        args.Add("x", 0);
        args.Add("y", 0);
        args.Add("z", 0);
        iTween.MoveTo(gameObject, args);
        yield return new WaitForSeconds(5.3f);
        canChangeCallBack(gameObject);
        args.Remove("y");
        args.Add("y", 34);
        iTween.MoveTo(gameObject, args);

    }
}
