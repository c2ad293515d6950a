/*
 * Runs one spin of the fifteen-cell slot machine and switches between the slot, dice and bonus
 * panels. DoIt sets all cells rolling, waits until SetPosData and SetLineData have both supplied
 * the result, stops the cells one after another and, on a win, plays line highlights, sounds and
 * cell animations before showing the dragon or reward panel. The static isPosData and isLineData
 * flags link the data setters to the waiting coroutine and are cleared after each spin.
 * IsAllRunning and the UI state mark a spin in progress until DoIt ends.
 */
using Demo.Common.Controller;
using Demo.Common.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using LitJson;
using UnityEngine;
using Demo.Common.Network;
using System.Collections.Generic;
using System.Collections;

namespace Demo.ShuiHuZhuan.View
{
	/// <summary>
	/// 老虎机主控制类
	/// </summary>
	public class ShuiHuZhuanController : MonoBehaviour
	{
		public static ShuiHuZhuanController Instance;
		/// <summary>
		/// 水浒转界面
		/// </summary>
		public GameObject panelShuiHuZhuan;
		/// <summary>
		/// 骰子界面
		/// </summary>
		public GameObject panelDiceGame;
		/// <summary>
		/// 玛丽奖励界面
		/// </summary>
		public GameObject panelBonusGame;
		/// <summary>
		/// UI面板控制器
		/// </summary>
		public MainUIPanel panelUI;
		/// <summary>
		/// 游戏帮助面板
		/// </summary>
		public HelpPanel panelHelp;
		public GameObject PanelRewardScore;
		public DragonPanel PanelDragon;
		/// <summary>
		/// 老虎机的所有列
		/// </summary>
		public RunningPanel[] runningPanelList;
		/// <summary>
		/// 老虎机的所有格子
		/// </summary>
		public ResultPanel[] resultPanelList;
		public LinePanel panelLine;
		/// <summary>
		/// 进入下场
		/// </summary>
		public int nextScene = 0;
		/// <summary>
		/// 赢取金币
		/// </summary>
		public long winGold = 0;
		/// <summary>
		/// 服务器发来的本次下注额
		/// </summary>
		public long currentBetNum = 0;
		/// <summary>
		/// 是否是自动状态
		/// </summary>
		public bool IsAutoState = false;
		public static List<SingleLine> lineData = new List<SingleLine>();
		public static bool isPosData = false;
		public static bool isLineData = false;
		/// <summary>
		/// 所有格子是否都已经设置为滚动状态
		/// </summary>
		public bool IsAllRunning = false;
		/// <summary>
		/// 是否当前一个阶段的反馈工作已经结束 比如水浒转进去游戏后会有播报等工作 处理完毕后才能进入下一个阶段 否则用户无法操作
		/// </summary>
		public bool OnceWorkDone = true;

		/// <summary>
		/// 图片选所有格子的顺序
		/// </summary>
		static int[] dataOffsetList = new int[] { 0, 5, 10, 1, 6, 11, 2, 7, 12, 3, 8, 13, 4, 9, 14 };
		/// <summary>
		/// 设置每一列的下标坐标
		/// </summary>
		public void SetPosData(int[] data)
		{
			// Needs at least 15 values and 15 panels in each list; the same value goes to the
			// rolling and the result cell at each index.
			for (int i = 0; i < 15; i++)
			{
				runningPanelList[i].SetShowData(data[i]);
				resultPanelList[i].SetShowData(data[i]);
			}
			isPosData = true;
		}
		/// <summary>
		/// 设置连珠信息
		/// </summary>
		/// <param name="data"></param>
		public void SetLineData(List<SingleLine> data)
		{
			// lineData refers to the caller's list itself until the next call.
			lineData = data;
			isLineData = true;
		}
		/// <summary>
		/// 重置所有显示效果
		/// </summary>
		void Clear()
		{
			// Resets per-spin display and result fields; IsAutoState and currentBetNum are left as
			// they are.
			panelLine.TurnOffAllLight();
			PanelDragon.Hide();
			nextScene = 0;
			winGold = 0;
			IsAllRunning = false;
		}
		private void Start()
		{
			RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
			Window_Exit.playedGame = true;
			Instance = gameObject.GetComponent<ShuiHuZhuanController>();
			panelUI.ChangeUIState(MainUIPanel.UIState.Normal);
			ShowLaoHuJi();
			PanelRewardScore.SetActive(false);
			Clear();
			Window_Loading.OnClose(0.5f);
			currentBetNum = 0;
		}

		/// <summary>
		/// 执行以此下注的过程
		/// </summary>
		public IEnumerator DoIt()
		{
			Clear();
			this.IsAllRunning = true;
			RunningAll();
			yield return new WaitForSeconds(1);
			while (true)
			{
				// Polls every 0.2 s with no time limit, so the spin waits as long as either result
				// is missing.
				if (!(isPosData && isLineData))
				{
					yield return new WaitForSeconds(0.2f);
					continue;
				}
				else
				{
					break;
				}
			}
			EndRunning();
			// end() stops 15 cells 0.1 s apart, 1.5 s in total, so this wait lets the last cell
			// stop before results are shown.
			yield return new WaitForSeconds(1.5f);
			// Cleared so the next spin waits for fresh data rather than reusing this one.
			isPosData = false;
			isLineData = false;
			if (winGold > 0)
			{
				//首先看见全部的高亮区域
				for (int i = 0; i < lineData.Count; i++)
				{
					panelLine.TurnOnLight(lineData[i].lineNo);
				}
				yield return new WaitForSeconds(0.5f);
				for (int i = 0; i < lineData.Count; i++)
				{
					panelLine.TurnOffLight(lineData[i].lineNo);
				}
				ShowDark();
				List<int> allWinPos = new List<int>();
				// Each line is lit for 0.3 s and its cells shown for 0.8 s, so three winning lines
				// take 3.3 s; negative indexes mark unused slots and are left out of allWinPos.
				for (int i = 0; i < lineData.Count; i++)
				{
					panelLine.TurnOnLight(lineData[i].lineNo);
					SoundSHZ.PlaySound("ding");
					yield return new WaitForSeconds(0.3f);
					ShowWinPos(lineData[i].hightLightIndex);
					yield return new WaitForSeconds(0.8f);
					HideWinPos(lineData[i].hightLightIndex);
					panelLine.TurnOffLight(lineData[i].lineNo);
					for (int j = 0; j < lineData[i].hightLightIndex.Length; j++)
					{
						if (lineData[i].hightLightIndex[j] < 0)
						{
							continue;
						}
						allWinPos.Add(lineData[i].hightLightIndex[j]);
					}
				}
				for (int i = 0; i < lineData.Count; i++)
				{
					PlaySoundByLine(lineData[i]);
				}
				ShowWinAnimate(allWinPos);
				SoundSHZ.PlaySound(SoundSHZ.resultSound[0]);
				yield return new WaitForSeconds(3.5f);
				EndWinAnimate(allWinPos);
				for (int i = 0; i < lineData.Count; i++)
				{
					panelLine.TurnOnLight(lineData[i].lineNo);
				}
				ShowAllNormal();
				// A positive nextScene leads to the dragon panel and turns auto play off in the
				// UI; otherwise the reward panel shows winGold.
				if (nextScene > 0)
				{
					PanelDragon.Show();
					panelUI.SetAutoStateUI(false);
				}
				else
				{
					PanelRewardScore.GetComponent<RewardScorePanel>().show(winGold);
				}
			}
			else
			{
				yield return new WaitForSeconds(1);
				// Auto play starts the next spin only after a loss; after a win the shown panel
				// decides what happens next. This spin is over first, and the new one keeps its state.
				if (IsAutoState)
				{
					this.IsAllRunning = false;
					panelUI.ChangeUIState(MainUIPanel.UIState.Normal);
					panelUI.onStart(null);
					yield break;
				}
			}
			this.IsAllRunning = false;
			panelUI.ChangeUIState(MainUIPanel.UIState.Normal);
		}
		/// <summary>
		/// 所有格子同时滚动
		/// </summary>
		public void RunningAll()
		{
			SoundSHZ.PlaySound("laohuji_zhuandong");
			foreach (RunningPanel node in runningPanelList)
			{
				node.BeginRunning();
			}
		}
		/// <summary>
		/// 格子依次停下
		/// </summary>
		public void EndRunning()
		{
			StartCoroutine(end());
		}
		private IEnumerator end()
		{
			// Stops cells in the order 0, 5, 10, then 1, 6, 11 and so on, each group of three
			// stepping by five.
			for (int i = 0; i < dataOffsetList.Length; i++)
			{
				yield return new WaitForSeconds(0.1f);
				runningPanelList[dataOffsetList[i]].EndRunning();
			}
		}
		/// <summary>
		/// 设置所有格子灰色显示
		/// </summary>
		public void ShowDark()
		{
			foreach (RunningPanel node in runningPanelList)
			{
				node.SetDark();
			}
		}
		public void ShowAllNormal()
		{
			foreach (RunningPanel node in runningPanelList)
			{
				node.SetNormal();
			}
		}
		/// <summary>
		/// 隐藏赢取格子
		/// </summary>
		public void HideWinPos(int[] posList)
		{
			for (int i = 0; i < posList.Length; i++)
			{
				// Negative entries mark empty slots in a line's index array.
				if (posList[i] < 0) continue;
				resultPanelList[posList[i]].Hide();
			}
		}
		/// <summary>
		/// 显示赢取格子
		/// </summary>
		public void ShowWinPos(int[] posList)
		{
			for (int i = 0; i < posList.Length; i++)
			{
				if (posList[i] < 0) continue;
				resultPanelList[posList[i]].Show();
			}
		}
		/// <summary>
		/// 播放赢取格子动画
		/// </summary>
		public void ShowWinAnimate(List<int> posList)
		{
			for (int i = 0; i < posList.Count; i++)
			{
				if (posList[i] < 0) continue;
				resultPanelList[posList[i]].PlayAnimate();
			}
		}
		public void EndWinAnimate(List<int> posList)
		{
			for (int i = 0; i < posList.Count; i++)
			{
				if (posList[i] < 0) continue;
				resultPanelList[posList[i]].EndAnimate();
			}
		}
		public void PlaySoundByLine(SingleLine line)
		{
			// If every non-negative highlighted cell shows 8, or there is none, resultSound[8]
			// plays; otherwise the first cell not showing 8 picks the sound, e.g. cells showing 8,
			// 8, 3 play resultSound[3].
			bool isAll = true;
			int indexShow = -1;
			for (int k = 0; k < line.hightLightIndex.Length; k++)
			{
				if (line.hightLightIndex[k] < 0) continue;
				indexShow = resultPanelList[line.hightLightIndex[k]].showData;
				if (indexShow != 8)
				{
					isAll = false;
					break;
				}
			}
			if (isAll)
			{
				indexShow = 8;
			}
			SoundSHZ.PlaySound(SoundSHZ.resultSound[indexShow]);
		}
		public void ShowLaoHuJi()
		{
			// Each Show method activates one of the three panels and hides the other two; this one
			// also resets the slot display.
			panelDiceGame.SetActive(false);
			panelBonusGame.SetActive(false);
			panelShuiHuZhuan.SetActive(true);
			Clear();
		}
		public void ShowDice()
		{
			panelBonusGame.SetActive(false);
			panelShuiHuZhuan.SetActive(false);
			panelDiceGame.SetActive(true);
			panelDiceGame.GetComponent<DiceGame>().Clear();
		}
		public void ShowMaLi()
		{
			panelDiceGame.SetActive(false);
			panelShuiHuZhuan.SetActive(false);
			panelBonusGame.SetActive(true);
		}
	}
}
