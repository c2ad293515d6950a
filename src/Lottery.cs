/*
 * Runs the lucky-wheel activity window. Show instantiates the prefab, stores the model id and
 * calls setInfo, which loads LotteryModel and fills the prize slots, header labels and task rows.
 * Refresh runs setInfo again. The draw button sends an activity operation request and stops taking
 * clicks. OnRotarion spins the wheel to a prize and reads the model that setInfo loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Activity;
using Demo.Common.Model;
using Demo.Lib;
public class Lottery : MonoBehaviour
{
    public GameObject Title;
    public GameObject TitleTime;
    public GameObject CJBtn;
    public GameObject CJDesc;
    public GameObject CJNums;
    public List<GameObject> taskList;
    public List<GameObject> taskStatusList;
    public GameObject zhuanPan;
    private static GameObject instance;
    public List<GameObject> jiangpinLableList;
    public List<GameObject> jiangpinSpriteList;
    public List<GameObject> jiangpinNumList;
    private int modelId;

    private Dictionary<int, LuckyTaskInfo> dicTask = new Dictionary<int, LuckyTaskInfo>();
    private Dictionary<int, LuckyZhuanInfo>  dicZhuan = new Dictionary<int, LuckyZhuanInfo>();

    /// <summary>
    /// Replaced by the fetched model in setInfo.
    /// </summary>
    LotteryModel los = new LotteryModel();

    void Start()
    {
        UIEventListener.Get(CJBtn).onClick = OnButtonZhuan;
    }

    public static void Show(int id)
    {
        if (Window_Activites.GetParent() == null)
        {
            return;
        }
        instance = Object.Instantiate(Resources.Load<GameObject>("Activity/Lottery")) as GameObject;
        instance.transform.parent = Window_Activites.GetParent();
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<Lottery>().modelId = id;
        Lottery.GetOne().setInfo();
    }

    public static Lottery GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Lottery>();
    }

    public void setInfo()
    {
        los = LotteryModel.GetOne(modelId);
        List<LuckyZhuanInfo> luckyZhuanList = los.GetZhuanInfo();
        // Prizes fill slots by list position, so each of the three slot lists needs at least as
        // many entries as there are prizes.
        for (int jiangpin = 0; jiangpin < luckyZhuanList.Count; ++jiangpin)
        {
            jiangpinLableList[jiangpin].GetComponent<UILabel>().text = Items.getItemById(luckyZhuanList[jiangpin].itemId).Name.ToString();
            jiangpinSpriteList[jiangpin].GetComponent<UISprite>().spriteName = Items.getItemById(luckyZhuanList[jiangpin].itemId).ImgID.ToString();
            jiangpinNumList[jiangpin].GetComponent<UILabel>().text = luckyZhuanList[jiangpin].itemNum.ToString();
            jiangpinLableList[jiangpin].SetActive(true);
            jiangpinSpriteList[jiangpin].SetActive(true);
            jiangpinNumList[jiangpin].SetActive(true);
        }

        Dictionary<int, LuckyTaskInfo> taskDic = los.GetDicTaskInfo();

        Title.GetComponent<UILabel>().text = los.GetDescription().ToString();
        TitleTime.GetComponent<UILabel>().text = los.GetTimeLottery().ToString();
        CJDesc.GetComponent<UILabel>().text = los.GetStrCJ();
        CJNums.GetComponent<UILabel>().text = los.GetCJNums().ToString();

        int i = 0;
        foreach (KeyValuePair<int, LuckyTaskInfo> pair in taskDic)
        {
            if (i < taskDic.Count)
            {
                // A task with requirNum 0 blanks both labels but still takes up and shows its
                // slot.
                if (pair.Value.requirNum != 0)
                {
                    taskList[i].GetComponent<UILabel>().text = pair.Value.taskDescription.ToString();
                    if (pair.Value.rewardGetStatus == true)
                    {
                        // Only the completed branch sets a colour. Progress text reads targetNum
                        // over requirNum, so 3 of 5 shows "3/5".
                        taskStatusList[i].GetComponent<UILabel>().color = ColorUtil.GetColorByString("1AE000FF");
                        taskStatusList[i].GetComponent<UILabel>().text = "完成";
                    }
                    else
                    {
                        taskStatusList[i].GetComponent<UILabel>().text = pair.Value.targetNum + "/" + pair.Value.requirNum;
                    }
                }
                else
                {
                    taskStatusList[i].GetComponent<UILabel>().text = " ";
                    taskList[i].GetComponent<UILabel>().text = " ";
                }
                taskList[i].SetActive(true);
                taskStatusList[i].SetActive(true);
                i++;
            }
        }
    }

    void OnButtonZhuan(GameObject button)
    {
        RequestSender.Send_CMD_ACTIVITY_USER_OPERATION_REQ(modelId, 1, string.Empty);
        // Moving the collider centre far away stops clicks from reaching the button. Nothing here,
        // setInfo included, moves it back.
        button.GetComponent<BoxCollider>().center = new Vector3(10000, 0, 0);
        
        Window_Activites.GetOne().SetButtonClick(true);
    }

    public void OnRotarion(int Id)
    {
        Dictionary<int, LuckyZhuanInfo> dic = los.GetDicZhuanInfo();
        // Ids missing from the dictionary, or not found in the prize list, leave the wheel still.
        if (dic.ContainsKey(Id))
        {
            List<LuckyZhuanInfo> ttt = los.GetZhuanInfo();
            // IndexOf only finds the slot when the list holds the same or an equal object as the
            // dictionary entry.
            int temp = ttt.IndexOf(dic[Id]);
            if (temp != -1)
            {
                int tempRota = 0;
                // Each slot spans 36 degrees, 18 aims at the middle of a slot, and 1080 adds three
                // full turns. Index 2 gives 2*36+18+1080 = 1170.
                tempRota = temp * 36 + 18;
                tempRota = tempRota + 1080;
                TweenRotation rota = zhuanPan.GetComponent<TweenRotation>();
                // Starting from the current angle lets each spin continue from where the wheel
                // last stopped.
                rota.from = rota.transform.localEulerAngles;
                rota.to = new Vector3(0, 0, tempRota);
                rota.ResetToBeginning();
                rota.PlayForward();
            }
        }
    }

    public static void Refresh()
    {
        if (instance != null)
        {
            instance.GetComponent<Lottery>().setInfo();
        }
    }
}
