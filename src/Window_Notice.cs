/*
 * An announcement bar that queues CMDNOTICE entries and shows them one at a time. addNotice
 * creates the bar on first use, placing it higher when Game reports isPlayingNiuZai, and only that
 * creating call starts playback; later notices just join the queue. Playback alternates between
 * two labels. Each finished label calls AnimationEnd, which drops the head of the queue and starts
 * the next notice on the other label. When the queue is empty, the bar closes after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;

public class Window_Notice : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Index 0 is the notice on screen, and it stays in the list until its label reports the end of
    /// its animation.
    /// </summary>
    public List<Demo.Common.Network.CMDNOTICE> notices = new List<Demo.Common.Network.CMDNOTICE>();

    public UnityEngine.GameObject TextLabel;
    public UnityEngine.GameObject TextLabelReady;

    private static UnityEngine.GameObject instance = null;

    // Use this for initialization
	void Start () {
	
	}
    private float MoveSpeed = 100;
    public static void addNotice(CMDNOTICE notice)
    {
        bool isStart = false;
        if (Window_Notice.instance == null) 
        {
            isStart = true;
            UnityEngine.GameObject res = ResManager.getOne().Load(ResKey.Common_Window_NoticePanel_Window, string.Empty) as UnityEngine.GameObject;
            Window_Notice.instance = UnityEngine.Object.Instantiate(res) as UnityEngine.GameObject;
            
            Window_Notice.instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            if (Game.GetOne().isPlayingNiuZai())
            {
                Window_Notice.instance.transform.localPosition = new UnityEngine.Vector3(0, 365, 0);
            }
            else
            {
                Window_Notice.instance.transform.localPosition = new UnityEngine.Vector3(0, 342, 0);
            }
            Window_Notice.instance.transform.localScale = UnityEngine.Vector3.one;
            Window_Notice.instance.transform.localEulerAngles = UnityEngine.Vector3.zero;
        }


        // Insertion starts at index 1, so the notice on screen is never displaced, and the new
        // notice goes after every entry whose level is not lower. With levels [current, 3, 2], a
        // new level 2 ends with index 3 and goes after the existing 2. A new level 3 breaks at i =
        // 2 and lands at index 2.
        if (Window_Notice.instance.GetComponent<Window_Notice>().notices.Count > 1)
        {
            int index = 1;
            for (int i = 1; i < Window_Notice.instance.GetComponent<Window_Notice>().notices.Count; i++)
            {
                if (Window_Notice.instance.GetComponent<Window_Notice>().notices[i].level < notice.level)
                {
                    break;
                }
                index = i + 1;
 
            }
            Window_Notice.instance.GetComponent<Window_Notice>().notices.Insert(index, notice);
            
        }
        else
        {
            Window_Notice.instance.GetComponent<Window_Notice>().notices.Add(notice);
        }
        if (isStart &&Window_Notice.instance.GetComponent<Window_Notice>().notices.Count > 0)
        {
            Window_Notice.instance.GetComponent<Window_Notice>().StartNotice(Window_Notice.instance.GetComponent<Window_Notice>().notices[0].notice);
        }
       
    }


    void AnimationEnd(UnityEngine.GameObject go)
    {
        DebugLog.Info("数目:" + notices.Count);
        DebugLog.Info("移动完一次了:");
        notices.RemoveAt(0);
          DebugLog.Info("数目:" + notices.Count);
          if (notices.Count > 0)
          {
              // Switching labels lets the next notice slide in while the previous label is still
              // sliding out.
              if (go == TextLabel)
              {
                  go = TextLabelReady;
              }
              else
              {
                  go = TextLabel;
              }
              StartNotice(notices[0].notice,go);
          }
          else
          {
              StartCoroutine(lateClose()); 
          }

    }

    void StartNotice(string notice, UnityEngine.GameObject go = null)
    {
            if (go == null)
            {
                go = TextLabel;
            }
          StartCoroutine(go.GetComponent<Window_NoticeLabel>().StartNotice(notice, AnimationEnd));
    }


    public  IEnumerator lateClose()
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        Window_Notice.instance = null;
        UnityEngine.Object.Destroy(gameObject);
    }
}
