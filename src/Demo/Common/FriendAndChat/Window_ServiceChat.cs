/*
 * Rebuilds the service chat list on each Show from FriendAndChatModel.Instance.withServiceChatLst.
 * The old clones are destroyed, one clone of messageItem is created under its parent for each
 * message, then the template is hidden and the UIGrid is asked to reposition.
 */
using UnityEngine;
using System.Collections.Generic;
using DevelopEngine;

namespace Demo.Common.FriendAndChat
{//和管理员聊天
    public class Window_ServiceChat : MonoBehaviour
    {
        public GameObject messageItem;
        List<GameObject> cloneGameObject = new List<GameObject>();

        public void Show()
        {
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                GameObject.Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            List<UserChat_Rep> chatDetailLst = FriendAndChatModel.Instance.withServiceChatLst;
            for (int i = 0; i < chatDetailLst.Count; i++)
            {
                GameObject go = GameObject.Instantiate(messageItem);
                go.transform.parent = messageItem.transform.parent;
                // Clones start at (4000, 2000); the UIGrid reposition requested below sets their
                // final positions.
                go.transform.localPosition = new Vector3(4000, 2000, 0);
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                cloneGameObject.Add(go);
                go.SetActive(true);
                go.GetComponent<Window_ServiceChatItem>().SetChatItemData(chatDetailLst[i]);//将消息放入Item中
            }
            messageItem.SetActive(false);
            messageItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
