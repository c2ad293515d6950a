/*
 * Runs a step-by-step beginner tutorial as one overlay window that is created on demand and kept
 * in the static instance field. Each show call hides every step and the tip bubble, optionally
 * types new tip text, stores a callback for when that typing ends, and turns on one of eight step
 * objects. A click on a step's target hides the overlay and starts the matching game action, and
 * steps 6 and 7 open the next step directly. A click elsewhere slides a hint finger from the
 * pointer to the target. OnFinish or OnFinishBossDaoDanGuide destroys the window and clears
 * instance, so the next show builds a new one.
 */
using SdkConnect;
using Demo.RealNameVerify;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Common.Network;
using Demo.Common.Model;
using UnityEngine;
using Demo.Buyu.Network;
using System.Collections;

namespace Demo.Common.View{
	public class Window_BeginnerGuide : MonoBehaviour {
		/// <summary>
		/// True while a step object waits for its button; showStep sets it, hideStep clears it, and
		/// the last delayed task of step8Click clears it too.
		/// </summary>
		public static bool needUserClick = false;
		public GameObject tips;
		/// <summary>
		/// The step number passed to show selects among step1 to step8.
		/// </summary>
		public GameObject step1;
		public GameObject step2	;
		public GameObject step3	;
		public GameObject step4	;
		public GameObject step5	;
		public GameObject step6	;
		public GameObject step7	;
		public GameObject step8	;
		public GameObject tipsLabel;
		public GameObject step1Button;
		public GameObject step2Button;
		public GameObject step3Button;
		public GameObject step4Button;
		public GameObject step5Button;
		public GameObject step6Button;
		public GameObject step7Button;
		public GameObject step8Button;

		/// <summary>
		/// Each of these areas is paired with the finger of the same number; step 1 has neither.
		/// </summary>
		public GameObject notStepButton2;
		public GameObject notStepButton3;
		public GameObject notStepButton4;
		public GameObject notStepButton5;
		public GameObject notStepButton6;
		public GameObject notStepButton7;
		public GameObject notStepButton8;

		public GameObject finger2;
		public GameObject finger3;
		public GameObject finger4;
		public GameObject finger5;
		public GameObject finger6;
		public GameObject finger7;
		public GameObject finger8;


		/// <summary>
		/// The live window clone; null until the first show and again after either finish method.
		/// </summary>
		public static GameObject instance = null;

		/// <summary>
		/// Replaced on every show call, even with null, so only the most recent caller's callback
		/// can run.
		/// </summary>
		private static EventDelegate.Callback onFinishTipsTypewriterCallBack;

		/// <summary>
		/// Step 2's mock target gets fixed label values here, not from game data.
		/// </summary>
		void Start() {
			UIEventListener.Get(step1Button).onClick = step1Click;
			UIEventListener.Get(step2Button).onClick = step2Click;
			UIEventListener.Get(step3Button).onClick = step3Click;
			UIEventListener.Get(step4Button).onClick = step4Click;
			UIEventListener.Get(step5Button).onClick = step5Click;
			UIEventListener.Get(step6Button).onClick = step6Click;
			UIEventListener.Get(step7Button).onClick = step7Click;
			UIEventListener.Get(step8Button).onClick = step8Click;


			UIEventListener.Get(notStepButton2).onClick = notStepButton2Click;
			UIEventListener.Get(notStepButton3).onClick = notStepButton3Click;
			UIEventListener.Get(notStepButton4).onClick = notStepButton4Click;
			UIEventListener.Get(notStepButton5).onClick = notStepButton5Click;
			UIEventListener.Get(notStepButton6).onClick = notStepButton6Click;
			UIEventListener.Get(notStepButton7).onClick = notStepButton7Click;
			UIEventListener.Get(notStepButton8).onClick = notStepButton8Click;

			step2.transform.Find("targetFake/NeedHide/LabelNextBeishu").GetComponent<UILabel>().text = "10";
			step2.transform.Find("targetFake/NeedHide/JieSuoZeng").GetComponent<UILabel>().text = "500";

		}

		/// <summary>
		/// Returns null when no window exists, so callers must show first.
		/// </summary>
		public static Window_BeginnerGuide GetOne() {
			if (instance == null) {
				return null;
			}
			return instance.GetComponent<Window_BeginnerGuide>();
		}

		//显示定制的面板
		public static void show(string s, int step, EventDelegate.Callback callBack = null) {
			// The prefab is loaded and parented only on the first call; later calls reuse the
			// window and only raise its depth again.
			if (instance == null) {
				var res = ResManager.getOne().Load(ResKey.Common_Window_BeginnersGuide) as GameObject;
				instance = Instantiate(res);
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localScale = Vector3.one;
				instance.transform.localEulerAngles = Vector3.zero;
			}
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();

			instance.GetComponent<UIPanel>().sortingOrder = 400;

			// Clearing both first means one show call displays at most one step and one tip.
			GetOne().hideTips();
			GetOne().hideStep();

			// With empty text no typewriter starts, so a callback passed along with it is stored
			// but never called from here.
			if (s != string.Empty) {
				GetOne().showTips(s);
			}
			onFinishTipsTypewriterCallBack = callBack;
			// Step 0 or any value outside 1–8 shows only the tip; the text-only overload relies on
			// this.
			switch (step) {
				case 1:
					GetOne().showStep(GetOne().step1);
					break;
				case 2:
					GetOne().showStep(GetOne().step2);
					break;
				case 3:
					GetOne().showStep(GetOne().step3);
					break;
				case 4:
					GetOne().showStep(GetOne().step4);
					break;
				case 5:
					GetOne().showStep(GetOne().step5);
					break;
				case 6:
					GetOne().showStep(GetOne().step6);
					break;
				case 7:
					GetOne().showStep(GetOne().step7);
					break;
				case 8:
					GetOne().showStep(GetOne().step8);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Text-only form whose callback runs once typing ends, as in showTips3 chaining
		/// NewbieGuide.Step4.
		/// </summary>
		public static void show(string s, EventDelegate.Callback onConfirm = null) {
			show(s, 0, onConfirm);
		}

		public static void show(int step) {
			show(string.Empty, step, null);
		}

		/// <summary>
		/// Any old TypewriterEffect is removed and a fresh one added while the label is inactive,
		/// then onFinished is hooked so the stored callback fires once typing completes.
		/// </summary>
		void showTips(string s) {
			if (tipsLabel.GetComponent<TypewriterEffect>() != null) {
				Destroy(tipsLabel.GetComponent<TypewriterEffect>());
			}
			tipsLabel.SetActive(false);
			tipsLabel.GetComponent<UILabel>().text = s;
			var effect = tipsLabel.AddComponent<TypewriterEffect>();
			tipsLabel.SetActive(true);
			EventDelegate.Add(effect.onFinished, onFinishTipsTypewriter);
			tips.SetActive(true);
		}

		/// <summary>
		/// Skips to the end of the typing if an effect is present.
		/// </summary>
		public void finishTipsTypewriter() {
			var effect = tipsLabel.GetComponent<TypewriterEffect>();
			if (effect != null) {
				effect.Finish();
			}
		}

		/// <summary>
		/// Unhooks itself before calling the stored callback.
		/// </summary>
		public void onFinishTipsTypewriter() {
			EventDelegate.Remove(tipsLabel.GetComponent<TypewriterEffect>().onFinished, onFinishTipsTypewriter);
			if (onFinishTipsTypewriterCallBack != null) {
				onFinishTipsTypewriterCallBack();
			}
		}

		public void hideTips() {
			tips.SetActive(false);
		}

		void showStep(GameObject go) {
			needUserClick = true;
			go.SetActive(true);
		}

		void hideStep() {
			needUserClick = false;
			step1.SetActive(false);
			step2.SetActive(false);
			step3.SetActive(false);
			step4.SetActive(false);
			step5.SetActive(false);
			step6.SetActive(false);
			step7.SetActive(false);
			step8.SetActive(false);
		}

		/// <summary>
		/// Every step handler hides the step and tip first, then starts its game action.
		/// </summary>
		void step1Click(GameObject button) {
			hideStep();
			hideTips();
			// Fires the player's cannon at the tutorial fish's position.
			Pao.GetRolePao().SendFireCMD(NewbieGuide.fishPos);
		}

		void step2Click(GameObject button) {
			hideStep();
			hideTips();
			NextBeishuPanel.GetOne().OnJieSuoPanel(null);
		}

		void step3Click(GameObject button) {
			hideStep();
			hideTips();
			NewbieGuide.Step5_1();
		}
		void step4Click(GameObject button) {
			hideStep();
			hideTips();
			NewbieGuide.LockGoldFish();
		}

		void step5Click(GameObject button) {
			hideStep();
			hideTips();
			Window_JiangJinYuPanel.show(choujiangCallback);
		}

		/// <summary>
		/// Spawns the target fish and shows step 7 at once, with no tip text.
		/// </summary>
		void step6Click(GameObject button) {
			hideStep();
			hideTips();
			NewbieGuide.CreateGoldFish(FishType.Fish_ShaYuHuang);
			showTipsUseDaoDan2();
		}
		void step7Click(GameObject button) {
			hideStep();
			hideTips();
			showTipsUseDaoDan3();
		}

		/// <summary>
		/// Both 1.2 s tasks kill the tutorial fish and send the boss-kill request; at 4 s the
		/// missile tip panel and boss arrival run and needUserClick is cleared.
		/// </summary>
		void step8Click(GameObject button) {
			hideStep();
			hideTips();

			DanTou.Show(NewbieGuide.fishObj, UserInfo.Role.Id, 0);
			GlobalTaskQueue.AddTask(() => {
				//小鱼死
				NewbieGuide.FishDead();
			}, 1.2f);
			GlobalTaskQueue.AddTask(() => {
				Demo.Buyu.Network.RequestSender.Send_CLIENT_KILL_BOSS_REQUEST();

			}, 1.2f);

			//显示UI
			GlobalTaskQueue.AddTask(() => {
				NewbieGuideDaoDanTipsPanel.Show();
				BossLaiXi.Go(403);
				needUserClick = false;

			}, 4.0f);

		}

		/// <summary>
		/// Clicks outside the target move the hint finger to a fixed local position for that step.
		/// </summary>
		void notStepButton2Click(GameObject button) {
			moveFinger(finger2, new Vector3(754, 76));
		}
		void notStepButton3Click(GameObject button) {
			moveFinger(finger3, new Vector3(247, -495));
		}
		void notStepButton4Click(GameObject button) {
			moveFinger(finger4, new Vector3(55, -32));
		}
		void notStepButton5Click(GameObject button) {
			moveFinger(finger5, new Vector3(750, 200));
		}
		void notStepButton6Click(GameObject button) {
			moveFinger(finger6, new Vector3(940, -10));
		}
		void notStepButton7Click(GameObject button) {
			moveFinger(finger7, new Vector3(848, -24));
		}
		void notStepButton8Click(GameObject button) {
			moveFinger(finger8, new Vector3(30, 0));
		}

		/// <summary>
		/// Places the finger at the pointer position in window-local space by shifting the
		/// converted point by (960, 540), pauses its frame animation, and tweens it linearly at
		/// speed 1000 to the target. iTween calls afterMoveTo by name on this object with the
		/// finger as argument, so that method must keep its name and signature.
		/// </summary>
		void moveFinger(GameObject finger, Vector3 to) {
			Vector3 resetPosition = PositionUtil.RealPos2Default(Input.mousePosition) - new Vector3(960, 540);
			finger.transform.localPosition = new Vector3(resetPosition.x, resetPosition.y, 0);
			finger.GetComponent<PlaySequenceFrame>().Pause();
			Hashtable hashtable = new Hashtable();
			hashtable.Add("x", to.x);
			hashtable.Add("y", to.y);
			hashtable.Add("speed", 1000);
			hashtable.Add("movetopath", false);
			hashtable.Add("isLocal", true);
			hashtable.Add("easeType", iTween.EaseType.linear);

			hashtable.Add("oncomplete", "afterMoveTo");
			hashtable.Add("oncompletetarget", gameObject);
			hashtable.Add("oncompleteparams", finger);

			iTween.MoveTo(finger, hashtable);
		}

		void afterMoveTo(GameObject finger) {
			finger.GetComponent<PlaySequenceFrame>().Continue();
		}

		/// <summary>
		/// Passed to the lottery panel in step 5; advances the tutorial, then asks for a new
		/// nickname if the SDK requires one.
		/// </summary>
		void choujiangCallback(GameObject button) {
			NewbieGuide.Step7();
			if (SdkOthers.isMustRename()) {
				Window_ChangeNick.show(null);
			}
		}

		/// <summary>
		/// Used as showTips7's callback, so it runs once the final tip finishes typing; after
		/// teardown it opens the info form when the real-name state is DisShow.
		/// </summary>
		public void OnFinish() {
			NewbieGuide.SetNewbieState(false);
			instance = null;
			Destroy(gameObject);

			RealNameVerifyState state = Demo.Lib.Singleton<RealNameVerifyModel>.Instance.getCurrentState();

			if (state == RealNameVerifyState.DisShow) {
				//如果没有完善信息
				CompeleteUserInfo.show();

			}

		}
		/// <summary>
		/// Ends the boss and missile part of the tutorial with the same teardown.
		/// </summary>
		public void OnFinishBossDaoDanGuide() {
			NewbieGuide.FinishNewbieState();
			instance = null;
			Destroy(gameObject);
		}


		/// <summary>
		/// The showTips helpers pair fixed text with a step number, or with a callback that chains
		/// to the next tutorial stage.
		/// </summary>
		public static void showTips1() {
			//第一次进入时说的话
			show(string.Format("欢迎来到{0}！\n点击屏幕，向鱼儿开炮吧！", "人人捕鱼"), 1, null);
		}

		public static void showTips2() {
			//捕鱼出钻石后说的话
			show(string.Format("哇哦！捕鱼获得了钻石奖励了耶！\n试试用钻石升级炮倍吧！"), 2, null);
		}

		public static void showTips3() {
			//升级完炮倍后点击继续游戏
			show(string.Format("恭喜你成功升级炮倍！\n炮倍数越高，捕获鱼获得的金币就越多噢！")
			, NewbieGuide.Step4);
		}

		public static void showTips4() {
			//码数到10
			show(string.Format("咦，一条金色的鲨鱼？\n好像很厉害耶！")
			, NewbieGuide.Step5);
		}

		public static void showTips5() {
			//出黄金鲨鱼，点击时
			show(string.Format("不用担心，试试锁定技能吧！\n锁定技能可以追踪攻击并提升捕获概率噢！"), 3, null);
		}
		/// <summary>
		/// The fish name is inserted into the prompt by plain concatenation.
		/// </summary>
		public static void showTips5_1(string fishName) {
			show(string.Format("点击" + fishName + "，开始攻击吧！"), 4, null);
		}

		public static void showTips6() {
			//抽取奖金鱼，点击时提示
			show(string.Format("(*@ο@*) 哇, 你太棒了！\n捕获黄金鱼可以抽奖哦，快来点击试试吧！"), 5, null);
		}

		public static void showTips7() {
			show(string.Format("恭喜你，完成了首次抽奖！\n不要停，还有更丰厚的奖励等着你哟！"), GetOne().OnFinish);
		}

		public static void showTipsAttackBoss() {
			//遇到boss鱼
			show(string.Format("运气太好了，居然遇到首领了，赶快使用锁定捕获它！"), 3);
		}
		/// <summary>
		/// Waits 2 s before opening step 6.
		/// </summary>
		public static void showTipsUseDaoDan() {
			GlobalTaskQueue.AddTask(() => {
				show(string.Format("居然掉导弹了，赶快使用一下试试效果吧！"), 6);

			}, 2f);
		}
		public static void showTipsUseDaoDan2() {
			show(string.Empty, 7);
		}
		public static void showTipsUseDaoDan3() {
			show(string.Empty, 8);
		}
	}
}
