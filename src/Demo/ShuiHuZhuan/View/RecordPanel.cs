/*
 * Keeps the latest double-up outcomes in a list capped at the number of record sprites, and
 * redraws every slot each time one is added.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.ShuiHuZhuan.Network;

namespace Demo.ShuiHuZhuan.View
{
	/// <summary>
	/// The last double-up outcomes, newest on the left; one sprite per slot in records.
	/// </summary>
	public class RecordPanel : MonoBehaviour
	{
		public UISprite[] records;

		private List<SzTypeEnum> recordList = new List<SzTypeEnum>();

		public void AddRecord(SzTypeEnum type)
		{
			recordList.Insert(0, type);
			// Drops the oldest entries from the end, so the list never outgrows records; with 5
			// slots, a sixth add removes the oldest.
			while (recordList.Count > records.Length)
			{
				recordList.RemoveAt(recordList.Count - 1);
			}
			for (int i = 0; i < records.Length; i++)
			{
				if (i < recordList.Count)
				{
					records[i].gameObject.SetActive(true);
					records[i].spriteName = GetRecordSprite(recordList[i]);
				}
				else
				{
					records[i].gameObject.SetActive(false);
				}
			}
		}

		private string GetRecordSprite(SzTypeEnum type)
		{
			if (type == SzTypeEnum.BUY_BIG)
			{
				return "jilu_da";
			}
			else if (type == SzTypeEnum.BUY_SMALL)
			{
				return "jilu_xiao";
			}
			// Every outcome other than BUY_BIG or BUY_SMALL falls through to this sprite.
			return "jilu_he";
		}
	}
}
