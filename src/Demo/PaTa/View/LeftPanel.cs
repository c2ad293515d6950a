/*
 * Lets the player jump into boss levels 15 to 20, each gated by an item found through needItemMap.
 * Start stores each button's index on the button, and a click turns that index back into a level.
 * A confirmed choice sends the start request and then sets the level in PaTaGameModel.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;
using Demo.PaTa.Network;
using Demo.PaTa.Model;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.PaTa.View
{
	public class LeftPanel : MonoBehaviour
	{
		public GameObject[] ButtonBossEnter;

		/// <summary>
		/// Maps a level to its required item id; only levels 15 to 20 are keys.
		/// </summary>
		private Dictionary<int, int> needItemMap;

		public LeftPanel()
		{
			needItemMap = new Dictionary<int, int>();
			needItemMap.Add(15,56);
			needItemMap.Add(16,57);
			needItemMap.Add(17,58);
			needItemMap.Add(18,59);
			needItemMap.Add(19,61);
			needItemMap.Add(20,62);
		}

		private void Start()
		{
			// Button i maps to level 15 + i, so a seventh button would give level 21 and make the
			// needItemMap lookup throw KeyNotFoundException.
			for (int i = 0; i < ButtonBossEnter.Length; i++)
			{
				GameObjectData.Get(ButtonBossEnter[i]).SetValue( i );
				UIEventListener.Get(ButtonBossEnter[i]).onClick = onBossEnter;
			}
		}

		private void onBossEnter( GameObject go )
		{
			if (Director.Instance.isBuYuing)
			{
				int level = 15 + (int)GameObjectData.Get(go).GetValue();
				
				if( (int)UserItems.GetCountById( (int)needItemMap[ level ] ) <= 0 )
				{
					int goodsId = Items.getItemById((int)needItemMap[ level ]).GoodsId;
					MessageBox.Show(string.Empty, string.Format("您当前拥有的挑战券不足，是否前往购买？"), 3, "放弃", null, null, "购买", delegate(GameObject aaa)
					                {
						Window_Mall.OnBuy(goodsId , 1);
					}, null);
				}
				else
				{
					// A current level of 15 or more means a boss challenge is already running, so
					// the prompt asks to abandon it instead of naming the item to spend.
					if( PaTaGameModel.Instance.GetCurrLevel() >= 15 )
					{
						MessageBox.Show(string.Empty, string.Format("您当前正在挑战首领，要放弃当前挑战前往{0}层吗？", level), 3, "放弃", null, null, "挑战", delegate(GameObject aaa)
						                {
							// isBuYuing is checked again when the player confirms, because it can
							// change while the dialog is open.
							if(Director.Instance.isBuYuing)
							{
								RequestSender.Instance.Send_START_PATA_REQUEST(level);
								PaTaGameModel.Instance.SetCurrLevel( level );
							}
						}, null);
					}
					else
					{
						MessageBox.Show(string.Empty, string.Format("确定要消耗一个[FFEE00FF]{0}[-]进行挑战吗？",Items.getItemNameById((int)needItemMap[ level ] )), 3, "放弃", null, null, "挑战", delegate(GameObject aaa)
						                {
							if(Director.Instance.isBuYuing)
							{
								RequestSender.Instance.Send_START_PATA_REQUEST(level);
								PaTaGameModel.Instance.SetCurrLevel( level );
							}
							
						}, null);
					}
				}
			}
		}
	}
}
