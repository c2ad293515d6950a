/*
 * Shows the outcome of a forge in a single result window. show builds the prefab once and, on
 * every call, moves it to the next panel depth and fills the multiple, cannon sprites and an
 * optional rebate line. lateLoad waits 3 seconds before revealing the mask, body and the success
 * or failure part, then requests bag items, and one second later lets the close button work.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using System;
using System.Collections;
using UnityEngine;

namespace Demo.Common.View
{
	public class Window_ForgePaoResult : MonoBehaviour
	{
		public GameObject ButtonClose;

		public GameObject zhezhao;

		public GameObject body;

		public GameObject success;

		public GameObject fail;

		public GameObject BeiShu1;

		public GameObject BeiShu2;

		public GameObject Pao;

		public GameObject PaoSite;

		public GameObject Rebate1;

		public UIAtlas petUIAtlas;

		public static GameObject instance = null;

		/// <summary>
		/// Set only at the end of lateLoad, so OnClose ignores clicks until the reveal has
		/// finished.
		/// </summary>
		private bool canClose;

		private void Start()
		{
			UIEventListener.Get(this.ButtonClose).onClick = new UIEventListener.VoidDelegate(this.OnClose);
		}

		public static void show(bool Result, int BeiShu, int paoId, string rebate = "")
		{
			if (Window_ForgePaoResult.instance == null)
			{
				GameObject original = ResManager.getOne().Load(ResKey.Common_Window_Forge_Pao_Result, string.Empty) as GameObject;
				Window_ForgePaoResult.instance = UnityEngine.Object.Instantiate<GameObject>(original);
				Window_ForgePaoResult.instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
				Window_ForgePaoResult.instance.transform.localPosition = Vector3.zero;
				Window_ForgePaoResult.instance.transform.localScale = Vector3.one;
				Window_ForgePaoResult.instance.transform.localEulerAngles = Vector3.zero;
			}
			Window_ForgePaoResult.instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			Window_ForgePaoResult.instance.GetComponent<UIPanel>().sortingOrder = 400;
			Window_ForgePaoResult.GetOne().BeiShu1.GetComponent<UILabel>().text = BeiShu.ToString();
			Window_ForgePaoResult.GetOne().BeiShu2.GetComponent<UILabel>().text = BeiShu.ToString();
			Window_ForgePaoResult.GetOne().Pao.GetComponent<UISprite>().spriteName = "base_" + paoId;
			// Cannon id 1 uses a different sprite rotated 90 degrees, and its width and height are
			// swapped to match the rotation.
			if (paoId == 1)
			{
				Window_ForgePaoResult.GetOne().Pao.GetComponent<UISprite>().spriteName = "1_2_0";
				Window_ForgePaoResult.GetOne().Pao.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
				int width = Window_ForgePaoResult.GetOne().Pao.GetComponent<UISprite>().width;
				Window_ForgePaoResult.GetOne().Pao.GetComponent<UISprite>().width = Window_ForgePaoResult.GetOne().Pao.GetComponent<UISprite>().height;
				Window_ForgePaoResult.GetOne().Pao.GetComponent<UISprite>().height = width;
			}
			Window_ForgePaoResult.GetOne().PaoSite.GetComponent<UISprite>().spriteName = "bottom_" + paoId;
			// rebate is read as "itemId:count"; "3001:5" yields a line starting with 5 and the
			// item's name. An unknown id leaves the label as a previous show left it.
			if (rebate != string.Empty)
			{
				CommonItemNum commonItemNum = default(CommonItemNum);
				commonItemNum.itemId = Convert.ToInt32(rebate.Split(':')[0]);
				commonItemNum.itemNum = Convert.ToInt64(rebate.Split(':')[1]);
				if (Items.itemDict.ContainsKey(commonItemNum.itemId))
				{
					ItemInfo itemById = Items.getItemById(commonItemNum.itemId);
					Window_ForgePaoResult.GetOne().Rebate1.GetComponent<UILabel>().text = commonItemNum.itemNum.ToString() + "个" + itemById.Name + "已返还到您的背包内";
				}
			}
			else
			{
				Window_ForgePaoResult.GetOne().Rebate1.GetComponent<UILabel>().text = string.Empty;
			}
			// When the forge window is on its pet tab, the cannon sprite is replaced with
			// base_10000.
			if (Window_ForgePao.GetOne() != null && Window_ForgePao.GetOne().isPet)
			{
				Window_ForgePaoResult.GetOne().Pao.GetComponent<UISprite>().spriteName = "base_10000";
			}
			Window_ForgePaoResult.GetOne().StartCoroutine(Window_ForgePaoResult.GetOne().lateLoad(Result));
		}

		private IEnumerator lateLoad(bool Result)
		{
			yield return new WaitForSeconds(3f);
			// Skips the reveal and the bag request if instance was cleared during the wait.
			if (Window_ForgePaoResult.instance != null)
			{
				this.zhezhao.SetActive(true);
				this.body.SetActive(true);
				if (Result)
				{
					this.success.SetActive(true);
					this.fail.SetActive(false);
				}
				else
				{
					this.success.SetActive(false);
					this.fail.SetActive(true);
				}
				Window_ForgePao.GetBagItem();
				yield return new WaitForSeconds(1f);
				this.canClose = true;
			}
		}

		public static Window_ForgePaoResult GetOne()
		{
			if (!(Window_ForgePaoResult.instance != null))
			{
				return null;
			}
			return Window_ForgePaoResult.instance.GetComponent<Window_ForgePaoResult>();
		}

		private void OnClose(GameObject button)
		{
			if (this.canClose)
			{
				Window_ForgePaoResult.instance = null;
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
