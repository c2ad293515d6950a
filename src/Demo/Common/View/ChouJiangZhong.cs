/*
 * Shows another user's prize draw near that user's Pao, then moves the prize toward that Pao's
 * PitX and PitY and removes itself. Show instantiates the prefab and hands over the draw info.
 * Start, which runs later, fills in the icon, name and amount and starts close. close waits
 * delaySeconds, swaps the label for the prize, waits, starts the tween, waits again and destroys
 * the object.
 */
namespace Demo.Common.View
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Lib;
	using Common.Network;

	public class ChouJiangZhong : MonoBehaviour 
	{
		public static GameObject instance = null;

		/// <summary>
		/// Set by Show right after Instantiate; Start can read it because Start runs after Show
		/// returns, not during Instantiate.
		/// </summary>
		Buyu.Network.CaijinChoujiang_OtherUser choujiangInfo;

		public GameObject LabelShow;					//显示 【玩家 被抽取奖品】
		public GameObject AwardItem;					//显示奖品图标与数量的GameObject

		public UISprite spriteImg;						//奖励物品图标
		public UILabel labelNum;						//奖励物品数量
		public UILabel labelName;						//抽取物品的玩家姓名

		void Start()
		{

			LabelShow.SetActive (true);
			AwardItem.SetActive (false);

			CaijinDetail caijaninfo = Model.JiangJinYuConfig.GetDetailByPrizeId (choujiangInfo.prizeId);

			spriteImg.spriteName = Model.Items.getItemById(caijaninfo.itemId).ImgID.ToString();
			labelName.text = Model.Items.getItemById(caijaninfo.itemId).Name;
			labelNum.GetComponent<UILabel>().text =  FormatOutput.GetItemShow(caijaninfo.itemId,caijaninfo.itemNum);
			StartCoroutine (close ());
		}

		IEnumerator close()
		{
			yield return new WaitForSeconds (choujiangInfo.delaySeconds);

			LabelShow.SetActive (false);
			AwardItem.SetActive (true);

			// Tween target, shifted by the same (960,540) offset used for the other positions
			// here.
			Vector3 pos = new Vector3 (Buyu.View.Pao.GetUserPao (choujiangInfo.userId).PitX - 960, Buyu.View.Pao.GetUserPao (choujiangInfo.userId).PitY - 540);

			transform.localPosition = Buyu.View.Pao.GetUserPao (choujiangInfo.userId).GetPaoUpPos() - new Vector3(960,540);			

			yield return new WaitForSeconds(1);

			Hashtable args = new Hashtable();
			args.Add("x", pos.x);
			args.Add("y", pos.y);
			args.Add("isLocal", true);
			args.Add("easetype", iTween.EaseType.linear);
			// A speed rather than a time, so the tween's length depends on distance; the object is
			// destroyed one second later whether or not it has arrived.
			args.Add("speed", 200);

			iTween.MoveTo(this.gameObject, args);

			yield return new WaitForSeconds(1);

			Destroy (gameObject);
		}

		public static void Show(Buyu.Network.CaijinChoujiang_OtherUser info)
		{
			Vector3 pos = Buyu.View.Pao.GetUserPao (info.userId).GetPaoNearUpPos();

			GameObject prefab = (ResManager.getOne ().Load (ResKey.Buyu_ChouJiangZhong)) as GameObject;

			instance = GameObject.Instantiate(prefab) as GameObject;
			
			instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution").transform;
			
			instance.transform.localPosition = pos - new Vector3(960,540);
			
			instance.transform.localScale = Vector3.one;
			
			instance.transform.localEulerAngles = Vector3.zero;

			instance.GetComponent<ChouJiangZhong> ().choujiangInfo = info;
		}
	}


}
