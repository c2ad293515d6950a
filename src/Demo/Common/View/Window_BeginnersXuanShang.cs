/*
 * Drives a new-player bounty task popup whose progress lives in static fields, so counting
 * outlasts any single window. setCurrentTask arms shot counting; once shotPao reaches the task's
 * bullet count, show creates the window and the lateLoad coroutine plays an intro, sets tasking,
 * starts an optional countdown, and draws the progress bar and reward. While tasking, the
 * UpdateTask overloads raise alreadyNum, and checkTask sends one reward request when requirNum is
 * reached, as does the countdown ending. TaskReward handles the server reply by playing a success
 * or failure ending; both end in onClose, which resets the task, asks for the next one and
 * destroys the window.
 */
using SdkConnect;
using System.Collections;
using System.Collections.Generic;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using Demo.RealNameVerify;
using UnityEngine;

namespace Demo.Common.View {
	public class Window_BeginnersXuanShang : MonoBehaviour {
		public GameObject step1;
		public GameObject step2;
		public GameObject step4;
		public GameObject step5;
		public GameObject step5failed;

		public GameObject tips;
		public GameObject icon;
		public GameObject num;
		public GameObject time;
		public GameObject content;
		public GameObject jindutiao;
		/// <summary>
		/// Compared as ints with currentTask.taskType.
		/// </summary>
		public enum taskType {
			killFish = 1,
			killGoldFish = 2,
			unlockPao = 3,
			useSkill = 4,
			caiJinChouJiang = 5
		}

		public static GameObject instance = null;
		/// <summary>
		/// Static state shared by all calls; a fresh empty config stands in when no task is set.
		/// </summary>
		private static NewPlayerTaskConfig2 currentTask = new NewPlayerTaskConfig2();
		private static bool logShot = false;
		/// <summary>
		/// True only from the end of lateLoad until checkTask fires or the window is destroyed.
		/// </summary>
		private static bool tasking = false;
		private static bool unlock = true;
		private static int shotNum = 0;
		private static int alreadyNum = 0;

		void Start() {
		}


		static Window_BeginnersXuanShang GetOne() {
			if (instance != null) {
				return instance.GetComponent<Window_BeginnersXuanShang>();
			}
			return null;
		}

		/// <summary>
		/// Configs with taskId of 0 or less are ignored, keeping the previous task and shot state.
		/// </summary>
		public static void setCurrentTask(NewPlayerTaskConfig2 data) {
			if (data.taskId > 0) {
				currentTask = data;
				logShot = true;
			}
		}

		public static void TaskReward(ResultResponse data) {
			if (data.isSuccessed) {
				UpdateUserInfo();

				if (GetOne() != null) {
					GetOne().StartCoroutine(GetOne().goOnLoad());
				}
			}
			else {
				if (GetOne() != null) {
					GetOne().StartCoroutine(GetOne().goOnLoadFailed());
				}
			}
		}

		/// <summary>
		/// Resets the shot count either way; false pauses counting in shotPao.
		/// </summary>
		public static void setUnlock(bool data) {
			unlock = data;
			shotNum = 0;
		}

		/// <summary>
		/// With needBullet 5, the fifth counted shot opens the window and stops counting until
		/// setCurrentTask arms it again.
		/// </summary>
		public static void shotPao() {
			if (unlock && logShot) {
				shotNum++;
				if (currentTask.needBullet <= shotNum) {
					logShot = false;
					shotNum = 0;
					show();
				}
			}
		}

		/// <summary>
		/// Task type 1 counts any kill, type 2 only the listed fish types; other task types ignore
		/// kills.
		/// </summary>
		public static void UpdateTask(taskType type, FishType fishType) {
			if (tasking) {

				if (type == taskType.killFish || type == taskType.killGoldFish) {
					if (currentTask.taskType == 1) {
						alreadyNum++;
						if (GetOne() != null) {
							GetOne().setJinDu();
						}
						checkTask();
					}
					if (currentTask.taskType == 2) {
						if (fishType == FishType.Fish_BianFuYuJin
						|| fishType == FishType.Fish_ChuiTouShaJin
						|| fishType == FishType.Fish_ShaYuHuang
						|| fishType == FishType.Fish_ShuiMuJin
						|| fishType == FishType.Fish_MeiRenYu
						|| fishType == FishType.Fish_HaiMa
						|| fishType == FishType.Fish_JinGui
						|| fishType == FishType.Fish_BaoXiang
						|| fishType == FishType.Fish_JuBaoPen
						|| fishType == FishType.Fish_QianTing
						|| fishType == FishType.Fish_JinChan
						|| fishType == FishType.Fish_ZhangYu
						|| fishType == FishType.Fish_CaiShen
						|| fishType == FishType.Fish_ShiRenYu
						|| fishType == FishType.Fish_ZiJinHuLu
						|| fishType == FishType.Fish_DengLongYuJin
						|| fishType == FishType.Fish_JianYuJin
						|| fishType == FishType.Fish_HeTunJin
						|| fishType == FishType.Fish_ShenXianYu) {
							alreadyNum++;
							if (GetOne() != null) {
								GetOne().setJinDu();
							}
							checkTask();
						}
					}
				}
			}
		}
		/// <summary>
		/// Adds one when the reported type matches the current task.
		/// </summary>
		public static void UpdateTask(taskType type) {
			if (tasking && currentTask.taskType == (int)type) {
				alreadyNum++;
				if (GetOne() != null) {
					GetOne().setJinDu();
				}
				checkTask();
			}
		}
		/// <summary>
		/// Sets progress to an absolute value instead of adding, as used for the cannon level.
		/// </summary>
		public static void UpdateTask(taskType type, int otherNum) {
			if (tasking && currentTask.taskType == (int)type) {
				alreadyNum = otherNum;
				if (GetOne() != null) {
					GetOne().setJinDu();
				}
				checkTask();
			}
		}

		/// <summary>
		/// tasking is cleared before sending so the reward request goes out only once.
		/// </summary>
		static void checkTask() {
			if (tasking && alreadyNum >= currentTask.requirNum) {
				tasking = false;
				PackSender.Send_CMD_NEWPLAYERTASK_GETREWARD_REQ(currentTask.taskId);
			}
		}

		/// <summary>
		/// Does nothing outside the mode checked by isPlayingJingDianType or while a window exists;
		/// if Window_TaskXuanShang is tasking, the window starts at the same off-screen spot
		/// hideBXS uses.
		/// </summary>
		public static void show() {
			if (!Game.GetOne().isPlayingJingDianType()) {
				return;
			}
			if (instance == null) {
				var res = ResManager.getOne().Load(ResKey.Common_Window_BeginnersXuanShang) as GameObject;
				instance = Instantiate(res);
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
				if (Window_TaskXuanShang.getIsTasking()) {
					instance.transform.localPosition = new Vector3(10000f, 10000f, 0f);
				} else {
					instance.transform.localPosition = Vector3.zero;
				}
				instance.transform.localScale = Vector3.one;
				instance.transform.localEulerAngles = Vector3.zero;

				GetOne().StartCoroutine(GetOne().lateLoad());
			}
		}

		/// <summary>
		/// Timeline: step 1, wait 2 s, type-specific tip, step 2, wait 2 s, step 4, then counting
		/// starts.
		/// </summary>
		private IEnumerator lateLoad() {

			//显示第一步
			step1.SetActive(true);

			//等待
			yield return new WaitForSeconds(2f);

			tips.SetActive(false);

			if (currentTask.taskType == 1 || currentTask.taskType == 2) {
				tips.GetComponent<UILabel>().text = "替我抓住这些鱼，\n有奖励给你呦！";
			}
			else if (currentTask.taskType == 3) {
				tips.GetComponent<UILabel>().text = "达成解锁炮台目标，\n有奖励给你哟！";
			}
			else if (currentTask.taskType == 5) {
				tips.GetComponent<UILabel>().text = "达成抽奖目标，\n有奖励给你哟！";
			}
			else {
				tips.GetComponent<UILabel>().text = "达成这些目标，\n有奖励给你哟！";
			}
			tips.SetActive(true);


			//显示第二步
			step2.SetActive(true);

			//等待
			yield return new WaitForSeconds(2f);

			//隐藏第二步
			step2.SetActive(false);

			//显示第四步
			step4.SetActive(true);

			// Progress restarts at zero here, so anything before the intro ends is not counted.
			tasking = true;
			alreadyNum = 0;
			// iTween calls setColck and endColck by name, so those names must not change.
			if (currentTask.limitTime > 0) {
				beginColck(currentTask.limitTime, "setColck", "endColck");
			}
			else {
				setColck("--:--");
			}

			//任务内容
			content.GetComponent<UILabel>().text = currentTask.taskName;

			//任务进度
			if (currentTask.taskType == 1 || currentTask.taskType == 2) {
				// Fewer than 10 required kills gets requirNum − 1 tick copies; for 4 on a bar of
				// width W, copies sit W/4, 2W/4 and 3W/4 right of the template, which is then
				// hidden.
				if (currentTask.requirNum < 10) {
					for (int i = 0; i < currentTask.requirNum - 1; i++) {
						GameObject go = Instantiate(jindutiao.transform.Find("JinduItem").gameObject);
						go.transform.parent = jindutiao.transform.Find("JinduItem").parent;

						float _width_interval = jindutiao.GetComponent<UISprite>().localSize.x / currentTask.requirNum;
						go.transform.localPosition = new Vector3(jindutiao.transform.Find("JinduItem").localPosition.x + (i + 1) * (_width_interval), jindutiao.transform.Find("JinduItem").localPosition.y);
						go.transform.localScale = Vector3.one;
						go.transform.localEulerAngles = Vector3.zero;
						go.SetActive(true);
					}
				}
			}
			jindutiao.transform.Find("JinduItem").gameObject.SetActive(false);

			// Cannon-unlock progress is the player's current max cannon level rather than a count.
			if (currentTask.taskType == 3) {
				alreadyNum = UserInfo.MyCurrentMaxPaoBeishu;
			}
			setJinDu();

			List<CommonItemNum> rewardList = ArrayUtil.GetItemList(currentTask.reward);
			if (rewardList.Count > 0) {
				var item = Items.getItemById(rewardList[0].itemId);
				string temp;
				// Image ids 1 and 3 use other sprite names; all other ids are the sprite name
				// themselves.
				switch (item.ImgID) {
					case 1:
						temp = "18";
						break;
					case 3:
						temp = "24";
						break;
					default: 
						temp = item.ImgID.ToString();
						break;
				}
				icon.GetComponent<UISprite>().spriteName = temp;
				num.GetComponent<UILabel>().text = FormatOutput.GetItemShow(rewardList[0].itemId, rewardList[0].itemNum);
			}
			else {
				icon.SetActive(false);
				num.SetActive(false);
			}

			// Only changes progress for unlock-cannon tasks, because UpdateTask checks the type.
			UpdateTask(taskType.unlockPao, UserInfo.MyCurrentMaxPaoBeishu);

		}
		/// <summary>
		/// Counts from second down to 0 over second seconds, calling setColck(float) on each
		/// update.
		/// </summary>
		void beginColck(int second, string onupdate, string oncomplete) {
			iTween.ValueTo(gameObject, iTween.Hash(
				 "from", second,
				 "to", 0,
				 "time", second,
				 "onupdate", onupdate,
				 "onupdatetarget", gameObject,
				 "oncomplete", oncomplete,
				 "oncompletetarget", gameObject
			 ));
		}
		void setColck(float val) {
			setColck(second2String((int)val));
		}
		void setColck(string val) {
			time.GetComponent<UILabel>().text = val;
		}

		void setJinDu() {
			jindutiao.transform.Find("num").GetComponent<UILabel>().text = alreadyNum + "/" + currentTask.requirNum;
			// Integer math: 3 of 4 gives 3*270/4 = 202, plus 8, width 210.
			jindutiao.transform.Find("jindu").GetComponent<UISprite>().width = (alreadyNum * 270 / currentTask.requirNum) + 8;
		}

		/// <summary>
		/// A timeout while still tasking sends the reward request with id 0, which also ends in
		/// TaskReward.
		/// </summary>
		void endColck() {
			if (tasking) {
				PackSender.Send_CMD_NEWPLAYERTASK_GETREWARD_REQ(0);
			}
		}


		/// <summary>
		/// Only the first reward item is shown; with none, Tmp is the default value.
		/// </summary>
		IEnumerator goOnLoad() {

			// The reward list may be empty, in which case no gift window is shown.
			List<CommonItemNum> rewardList = ArrayUtil.GetItemList(currentTask.reward);
			CommonItemNum Tmp = rewardList.Count > 0 ? rewardList[0] : default(CommonItemNum);

			if (rewardList.Count > 0) {
				List<CommonItemNum> itemList = new List<CommonItemNum>();
				itemList.Add(Tmp);
				Window_OpenGift.show(itemList, "悬赏奖励",
					"恭喜您完成了悬赏任务，获得了");
			}

			step4.SetActive(false);

			//显示第五步
			step5.SetActive(true);

			//等待
			yield return new WaitForSeconds(4f);

			// Reward item 9 gets an extra tips panel after the 4 s wait.
			if (Tmp.itemId == 9) {
				TaskDanTouTipsPanel.Show(2, 4);
			}
			if (currentTask.taskType == 3 && currentTask.requirNum == 30) {
				MessageBox.Show("恭喜", "恭喜您获得20000个珍珠", 1, "继续赢珍珠", (go) => {
					ZhenZhuPanel.Show();
				}, null, "确认", null, null);
			}
			onClose();
		}

		IEnumerator goOnLoadFailed() {

			step4.SetActive(false);

			//显示第五步
			step5failed.SetActive(true);

			//等待
			yield return new WaitForSeconds(2f);

			onClose();
		}

		/// <summary>
		/// Resets the task before asking for the next one, then clears instance so show can build a
		/// new window.
		/// </summary>
		void onClose() {
			currentTask = new NewPlayerTaskConfig2();

			PackSender.Send_CMD_NEWPLAYERTASK_GETNEXT_REQ();

			instance = null;
			Destroy(gameObject);
		}

		static void UpdateUserInfo() {
			PackSender.GetUserInfo(true);
			PackSender.Send_CMD_GET_BAGITEM_REQ();
		}

		/// <summary>
		/// Minutes are taken within the hour, so 125 gives "02:05" and 3725 also gives "02:05".
		/// </summary>
		public static string second2String(int second) {
			string temp1 = (second % 3600 / 60) < 10 ? "0" + second % 3600 / 60 : "" + second % 3600 / 60;
			string temp2 = (second % 3600 % 60) < 10 ? "0" + second % 3600 % 60 : "" + second % 3600 % 60;
			return temp1 + ":" + temp2;
		}

		/// <summary>
		/// Stops counting whenever the window goes away, by any path.
		/// </summary>
		void OnDestroy() {
			tasking = false;
		}

		/// <summary>
		/// Moves the window off-screen without stopping its coroutines or countdown; showBXS moves
		/// it back.
		/// </summary>
		public static void hideBXS() {
			if (instance != null) {
				instance.transform.localPosition = new Vector3(10000f, 10000f, 0f);
			}

		}
		public static void showBXS() {
			if (instance != null) {
				instance.transform.localPosition = Vector3.zero;
			}
		}
	}
}
