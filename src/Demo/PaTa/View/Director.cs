using UnityEngine;
using Demo.Lib;
using Demo.Common.View;
using Demo.Buyu.View;
using Demo.PaTa.Model;

namespace Demo.PaTa.View
{
	/// <summary>
	/// Runs the tower game's screens: the start screen, a floor's fishing run (fish, task,
	/// shooting), the award boxes and double-up after a cleared floor, and the doors that move the
	/// player to the next floor.
	/// </summary>
	public class Director : MonoBehaviour
	{
		public static Director Instance;

		public GameObject panelStart;
		public GameObject panelRule;
		public GameObject panelBiBei;
		public GameObject panelAward;

		public TaskPanel panelTask;
		public MenPanel panelMen;
		public FishCreator fishCreator;

		/// <summary>
		/// True while a floor's fishing run is going on: shots are fired and boss entries accepted
		/// only then.
		/// </summary>
		[HideInInspector]
		public bool isBuYuing = false;

		void Awake()
		{
			Instance = this;
			// These panels start hidden, so their own Start (which sets Instance) has not run when
			// the award and double-up screens first call them.
			MenPanel.Instance = panelMen;
			BiBeiPanel.Instance = panelBiBei.GetComponent<BiBeiPanel>();
		}

		void Start()
		{
			Window_Loading.OnClose(0.5f, 0);
			showStart();
		}

		/// <summary>
		/// The start screen: nothing runs behind it.
		/// </summary>
		public void showStart()
		{
			isBuYuing = false;
			panelStart.SetActive(true);
			panelAward.SetActive(false);
			panelBiBei.SetActive(false);
			panelMen.gameObject.SetActive(false);
			SoundPaTa.PlayMainBGM();
		}

		/// <summary>
		/// Floor 1 was accepted from the start screen: the run begins at the current level.
		/// </summary>
		public void showMain()
		{
			panelStart.SetActive(false);
			StopGame(false);
			StartLevelGame(PaTaGameModel.Instance.GetCurrLevel());
		}

		/// <summary>
		/// Starts the fishing run of a floor: the task count starts at 0, the task banner slides in
		/// and the floor's fish start coming.
		/// </summary>
		public void StartLevelGame(int level)
		{
			panelStart.SetActive(false);
			panelAward.SetActive(false);
			panelBiBei.SetActive(false);
			panelMen.gameObject.SetActive(false);

			PaTaGameModel.Instance.SetTaskNum(0);
			isBuYuing = true;
			panelTask.startAnimate();
			fishCreator.StartSendFish();
			if (level >= 15)
			{
				SoundPaTa.PlayBossBGM();
			}
			else
			{
				SoundPaTa.PlayNormalBGM();
			}
		}

		/// <summary>
		/// Ends the run: no more fish or shots. With isWin (the task was met) the task banner plays
		/// its end and opens the award boxes, rebuilt for this floor.
		/// </summary>
		public void StopGame(bool isWin = false)
		{
			bool wasRunning = isBuYuing;
			isBuYuing = false;
			fishCreator.EndSendFish();
			Bullet.ClearAll();
			MousePos.SetAutoFire(false);
			MousePos.SetLockAutoFire(false);
			if (FunctionPanel.Instance != null)
			{
				FunctionPanel.Instance.CancelSuoDing();
			}
			if (isWin)
			{
				if (AwardPanel.Instance != null)
				{
					AwardPanel.Instance.init();
				}
				panelTask.endAnimate();
			}
			else if (wasRunning)
			{
				SoundPaTa.PlayTaskFail();
			}
		}

		/// <summary>
		/// A bullet of this game hit a fish. There is no server here: the floor's kill chance
		/// decides, a killed fish counts for the task when it is the task fish (or the floor has
		/// none, -1).
		/// </summary>
		public void OnBulletHitFish(FishBase fish)
		{
			if (!isBuYuing || fish == null)
			{
				return;
			}
			fish.OnAttacked();
			if (!PaTaConfigModel.Instance.CanKill())
			{
				return;
			}
			int taskFishId = PaTaConfigModel.Instance.GetTaskFishId();
			bool isTaskFish = taskFishId == -1 || fish.GetFishType() == taskFishId;
			fish.Kill();
			if (isTaskFish)
			{
				PaTaGameModel.Instance.AddTaskNum();
			}
		}

		/// <summary>
		/// The chosen door moved the player to level (SELECT_DOOR_RESPONSE): the door plays going up
		/// or falling down with its tip, then that floor's run starts.
		/// </summary>
		public void LevelUp(int level)
		{
			bool isGao = level >= PaTaGameModel.Instance.GetCurrLevel();
			// ShowTips compares against the level before the move.
			panelMen.endAnimation(isGao);
			panelMen.ShowTips(level);
			PaTaGameModel.Instance.SetCurrLevel(level);
			GlobalTaskQueue.AddTask(delegate()
			{
				panelMen.init();
				StartLevelGame(level);
			}, 2f);
		}
	}
}
