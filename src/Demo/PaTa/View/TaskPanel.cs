/*
 * Drives the level task banner: Update polls the game and config models every frame and rewrites
 * the level, target fish and progress labels only when a value changes. startAnimate slides the
 * banner down from y 240 to 0 and plays the start Spine animation. endAnimate stretches the
 * banner's Sprite child, plays the end Spine animation, then slides the banner back up and opens
 * the award panel. The timed steps are queued on GlobalTaskQueue with delay arguments, so they do
 * not run inside the call. Update also stops the game once the task count reaches the level-0
 * target.
 */
using UnityEngine;
using Spine.Unity;
using Demo.PaTa.Model;
using Demo.Lib;

namespace Demo.PaTa.View
{
	public class TaskPanel:MonoBehaviour
	{
		public GameObject taskShow;
		public UILabel labelLevel;
		public UILabel labelProgress;
		public UISprite spriteTargetFish;

		/// <summary>
		/// These cache what the labels currently show, and their starting values of -1 and 0 force
		/// a redraw on the first Update whenever the model reports something different.
		/// </summary>
		private int labelShowTaskNum = -1;
		private long labelShowTaskTotalNum = -1;
		private int labelShowLevel = 0;
		private int spriteTargetFishId = 0;

		public static TaskPanel Instance;

		public GameObject SpineStart;
		public GameObject SpineEnd;

		public GameObject labelTaskFish;

		// Use this for initialization
		void Start () {
			// Parks the banner at y 240, the raised position that startAnimate tweens down from
			// and endAnimate returns to.
			taskShow.transform.localPosition = new Vector3 (0, 240, 0);
		}
		public void startAnimate()
		{
			SoundPaTa.PlayBegin();
			SpineStart.SetActive (true);
			SpineStart.GetComponent<SkeletonAnimation> ().state.SetAnimation (1, "animation", false);
			TweenUtil.TweenMove (taskShow, new Vector3 (0, 240, 0), new Vector3 (0, 0, 0), 1, 0, UITweener.Style.Once,UITweener.Method.EaseInOut);
			// The start Spine object is hidden again by a queued task with a delay argument of 2,
			// after its one-shot, non-looping animation on track 1 has been started.
			GlobalTaskQueue.AddTask (()=>{
				SpineStart.SetActive (false);
			},2);
		}
		public void endAnimate()
		{
			// Stretches the Sprite child from 1 to 2.1 on the y axis; the second queued task
			// scales it back between the same two values.
			TweenUtil.TweenScale (taskShow.transform.Find ("Sprite").gameObject, Vector3.one, new Vector3 (1, 2.1f, 1), 1, 0, UITweener.Style.Once, UITweener.Method.BounceIn);
			SoundPaTa.PlayTaskCompelete ();
			// Two queued steps, at 0.6 and 2.5, run in order: first the end Spine animation plays,
			// then the banner retracts and the award panel opens.
			GlobalTaskQueue.AddTask (()=>{
				SpineEnd.SetActive (true);
				SpineEnd.GetComponent<SkeletonAnimation> ().state.SetAnimation (1, "animation", false);
			},0.6f);
			GlobalTaskQueue.AddTask (()=>{
				SpineEnd.SetActive (false);

				TweenUtil.TweenMove (taskShow, new Vector3 (0, 0, 0), new Vector3 (0, 240, 0), 1, 0, UITweener.Style.Once,UITweener.Method.EaseInOut);
				TweenUtil.TweenScale (taskShow.transform.Find ("Sprite").gameObject, new Vector3 (1, 2.1f, 1), Vector3.one, 1, 0, UITweener.Style.Once,UITweener.Method.BounceIn);
				Director.Instance.panelAward.SetActive(true);
			},2.5f);
		}

		// Update is called once per frame
		void Update () {

			// Instance is reassigned every frame to this object's own TaskPanel, so
			// TaskPanel.Instance points at this component once it has run Update.
			Instance = this.gameObject.GetComponent<TaskPanel>();

			int level = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
			if(labelShowLevel != level)
			{
				labelLevel.text = string.Format("第{0}层",level);
				labelShowLevel = level;
			}

			int taskFishId = Singleton<PaTaConfigModel>.Instance.GetTaskFishId(level);
			if(spriteTargetFishId != taskFishId)
			{
				// A fish id of -1 shows the text label instead of the sprite. Any other id is cast
				// to FishType and used to look up the sprite name in FishImg.
				if(taskFishId!=-1)
				{
					spriteTargetFish.gameObject.SetActive(true);
					labelTaskFish.SetActive(false);
					spriteTargetFish.spriteName =Buyu.View.FishBase.FishImg[(FishType) taskFishId];
				}else
				{
					spriteTargetFish.gameObject.SetActive(false);
					labelTaskFish.SetActive(true);
				}
				spriteTargetFishId = taskFishId;
			}

			int taskNum = Singleton<PaTaGameModel>.Instance.GetTaskNum();
			long taskTotalNum = Singleton<PaTaConfigModel>.Instance.GetTaskFishNum(level);
			// The count and the target are both compared, so a level change that alters only the
			// target still redraws, e.g. 3/10 becomes 3/20.
			if(labelShowTaskNum != taskNum || labelShowTaskTotalNum != taskTotalNum)
			{
				labelProgress.text = string.Format("{0}/{1}",taskNum,taskTotalNum);
				labelShowTaskNum = taskNum;
				labelShowTaskTotalNum = taskTotalNum;

				// This check runs only when the progress changes and compares against
				// GetTaskFishNum(0), not the current level's target. Both the count and that
				// target must be positive, so a target of zero never stops the game.
				if(Director.Instance!=null && Director.Instance.isBuYuing 
				   && taskNum >= Singleton<PaTaConfigModel>.Instance.GetTaskFishNum(0) 
				   && taskNum>0 
				   && Singleton<PaTaConfigModel>.Instance.GetTaskFishNum(0)>0 ){

					Director.Instance.StopGame(true);
				}
			}
		}
	}
}
