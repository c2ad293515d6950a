/*
 * Runs an exchange-store activity window. Show instantiates the prefab, stores the model id and
 * calls setGird. setGird loads MagicStoreModel and builds one clickable row per entry, tagging
 * each row with its goods id. A row click looks up the price, checks the player's gold and opens a
 * message box. That box leads either to the mall or to SendData, which sends the purchase request.
 * RefreshStore rebuilds the rows.
 */
using UnityEngine;
using Demo.Common.Activity;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;

public class MagicStore : MonoBehaviour
{
    public GameObject grid;
    public GameObject jiangpinItem;
    public GameObject jiangpinName;
    public GameObject PayPic;
    public GameObject PayMoney;
    public UILabel Title;
    private static GameObject instance;
    private int modelId;
    private List<GameObject> items = new List<GameObject> ();
    private static Dictionary <int, UserBuyedInfo> Dic = new Dictionary <int, UserBuyedInfo>();

    MagicStoreModel maS = new MagicStoreModel ();

    void Start()
    {
        // Start runs after Show has already called setGird, so maS holds the loaded model by now.
        Title.text = maS.GetDescription();
    }

    public static void Show(int id)
    {
        if (Window_Activites.GetParent() == null)
        {
            return;
        }
        instance = Object.Instantiate(Resources.Load<GameObject>("Activity/MagicStore")) as GameObject;
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<MagicStore>().modelId = id;
        MagicStore.GetOne().setGird();
    }

    public static MagicStore GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<MagicStore>();
    }

    private void setGird()
    {
        maS = MagicStoreModel.GetOne(modelId);
        for (int i = 0; i < items.Count; ++i)
        {
            GameObject.Destroy(items[i]);
        }
        items.Clear();

        List<UserBuyedInfo> listData = maS.GetBuyedInfoList();
        // A null list leaves the store empty, but the template is still hidden and the grid
        // repositioned.
        if (listData != null)
        {
            for(int i = 0; i < listData.Count; ++i)
            {
                GameObject temp = GameObject.Instantiate(jiangpinItem) as GameObject;
                temp.transform.parent = jiangpinItem.transform.parent;
                temp.transform.localPosition = new Vector3(0, 0, 0);
                temp.transform.localScale = Vector3.one;
                temp.transform.localEulerAngles = Vector3.zero;
                temp.transform.Find("Name").GetComponent<UILabel>().text = listData[i].itemName;
                temp.transform.Find("Pic").GetComponent<UISprite>().spriteName = listData[i].itemID.ToString();
                temp.transform.Find("PayMoney").GetComponent<UILabel>().text = FormatOutput.ShowGold(listData[i].costJinbi, false);
                UIEventListener.Get(temp).onClick = OnjiangpinItem;
                // Bought entries show the overlay and have their collider centre moved far away,
                // so they take no clicks.
                if(listData[i].isBuyed){
                    temp.transform.Find("zhezhao").gameObject.SetActive(true);
                    temp.GetComponent<BoxCollider>().center = new Vector3(10000, 0, 0);
                }
                string Desc = Items.getItemById(listData[i].itemID).Description;
                temp.GetComponent<ItemHover>().SetDesc(Desc);
                items.Add(temp);
                temp.SetActive(true);
                // OnjiangpinItem reads this goods id back when the row is clicked.
                GameObjectData.Get(temp).SetValue(listData[i].goodsId);
            }
        }
        jiangpinItem.SetActive(false);
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    void OnjiangpinItem(GameObject button){
        // Dic is static, so all MagicStore instances share it. It is refreshed from the model on
        // every click.
        Dic = maS.GetDic ();
        int goodsId = (int)GameObjectData.Get(button).GetValue();
        int money = Dic[goodsId].costJinbi;
        string name = Dic [goodsId].itemName;

        long role_money = UserInfo.Role.Gold;
        // When gold is short, the box's action opens the mall instead of buying.
        if (role_money < money) {
            MessageBox.Show("","金币不足，是否获取更多金币",2,"",null,null,"立即获取",openMall,null);
            return;
        }

        // The goods id is passed to the message box along with SendData as the confirm action.
        MessageBox.Show("","确定要花费"+money+"金币兑换"+name+"吗？",4,"取消",null,null,"确认",SendData,goodsId);
    }

    private void openMall(GameObject go){
        Window_Mall.show(2);
    }

    private void SendData(GameObject go){
        // Reads the goods id from the GameObjectData of the object passed in and sends it as a
        // string payload.
        int goodsId = (int)GameObjectData.Get(go).GetValue();
        RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ (modelId,1, goodsId.ToString ());
    }

    public static void RefreshStore()
    {
        if (instance != null)
        {
            instance.GetComponent<MagicStore>().setGird();
        }
    }
}
