/*
 * Runs delayed callbacks on Unity's main thread and queues callbacks that wait for a network
 * command. AddTask keys each task by the DateTime tick at which it is due and keeps the keys
 * sorted in TaskIdList. Update runs the due ones in that order, a few per frame, logging any
 * exception with the task's tips. Trigger tasks sit in per-key FIFO lists built from a first and
 * second command number, and DoTriggerTask runs the oldest one for a key. Both structures are
 * guarded by locks on TaskQueue.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Diagnostics;
using Demo.Lib;
using LitJson;
using SdkConnect;
using Demo.Common.View;
using UnityEngine.SceneManagement;
using Demo.Common.Network;
using Demo.Common.Model;
namespace Demo.Lib{
	public class GlobalTaskQueue:MonoBehaviour {
		// 任务队列 时间戳  任务
		public delegate void DelegateTask();
		public static Dictionary<long,DelegateTask> TaskQueue = new Dictionary<long, DelegateTask>();
		public static List<long> TaskIdList = new List<long>();
		public static Dictionary<long,string> TaskTipsMap = new Dictionary<long, string>();
		/// <summary>
		/// Update takes another task while processTimes is at most this value, so a count starting
		/// at 0 lets four tasks run before it breaks; the static counter is reset only when that
		/// limit is hit, so it carries between frames.
		/// </summary>
		static int timesPerFrame=3;
		static int processTimes=0;

		// 处理网络返回包 Message_First_CMD - List<task>
		public static Dictionary<long,List<DelegateTask>> TriggerTaskList = new Dictionary<long, List<DelegateTask>>();

		int frame;

		private static long lastClick=0;
		/// <summary>
		/// 是否可以点击按钮
		/// </summary>
		/// <returns>
		/// 可以点击时返回true
		/// </returns>
		/// <param name="defaultDiff">Default diff.</param>
		public static bool canClick (long defaultDiff=500){ 
			// Ticks are 100 ns, so one millisecond is 10000 ticks; with the default 500, a click
			// 300 ms after the last accepted one gives 3,000,000 < 5,000,000 and is refused, and a
			// refused click does not move lastClick.
			if (DateTime.Now.Ticks-lastClick<defaultDiff*10000) {
				return false;
			}
			lastClick=DateTime.Now.Ticks;
			return true;
		}
		/// <summary>
		/// 任务驱动主函数
		/// </summary>
		void Update () {
			if(TaskIdList.Count>0){
				DelegateTask task=null;
				while(TaskIdList.Count>0){
					if (processTimes<=timesPerFrame) {
						processTimes++;
					} else {
						processTimes=0;
						break;
					}
					task=null;
					long taskId=TaskIdList[0];
					// TaskIdList is sorted, so once the head is not yet due no later key is
					// either, and the loop stops.
					if(taskId<=DateTime.Now.Ticks){
						lock(TaskQueue){
							if(TaskQueue.ContainsKey(taskId))
								if(TaskQueue[taskId]!=null){
									task=TaskQueue[taskId];
									TaskQueue.Remove(taskId);
							}
							// The key leaves the list even when RemoveTask already dropped its
							// delegate, which is how a removed task gets skipped.
							TaskIdList.RemoveAt(0);
						}
					}else{
						break;
					}
					try{
						// Runs outside the lock; an exception is logged and the loop carries on
						// with the next due task.
						if(task!=null)task.Invoke();
					}catch(Exception e){
						UnityEngine.Debug.LogError("  --GlobalTaskQueue-taskId -  "+taskId);
						UnityEngine.Debug.LogError ("  --GlobalTaskQueue-Message-  "+e.Message);
						if (TaskTipsMap.ContainsKey(taskId)) {
							UnityEngine.Debug.LogError("  --GlobalTaskQueue-task tips - "+TaskTipsMap[taskId]);
						}
					}
				}
			}
		}
		public static void RemoveTask(long taskId){
			if(TaskQueue.ContainsKey(taskId)){
				TaskQueue.Remove(taskId);
			}
		}
		public static void RemoveAllTask(){
			TaskQueue.Clear();
			TaskIdList.Clear();
		}
		/// <summary>
		/// 添加任务
		/// </summary>
		public static long AddTask(DelegateTask task,float delaySecond=0f,string tips=""){
			// Example: a delay of 1.5 s adds 15,000,000 ticks. A key already in use is bumped by
			// one tick until free, so each returned key is unique and can be passed to RemoveTask.
			long taskTimeKey=DateTime.Now.Ticks+(long)(delaySecond*10000000);
			lock(TaskQueue){
				while (true) {
					if (TaskQueue.ContainsKey(taskTimeKey)) {
						taskTimeKey+=1;
					}else break;
				}
				TaskTipsMap[taskTimeKey]=tips;
				TaskQueue[taskTimeKey]=task;
				TaskIdList.Add(taskTimeKey);
				TaskIdList.Sort();
			}
			return taskTimeKey;
		}
        /// <summary>
        /// 添加新的任务触发执行
        /// </summary>
        public static void AddTriggerTask(Message_First_CMD triggerFirstCmd, DelegateTask task)
        {
            uint triggerSecCmd = 0;
            // Uses second command 0, so DoTriggerTask(first, 0) fires it; a first command of 3
            // gives key 30000000.
            long key = (int)triggerFirstCmd * 10000000L + triggerSecCmd;
            AddToTriggerList(key, task);
        }
		/// <summary>
		/// 添加触发任务  比如发送了网络请求以后触发
		/// </summary>
		public static void AddTriggerTask(int gameType, uint triggerSecCmd,DelegateTask task){
            long key = gameType * 10000000L + triggerSecCmd;
			Game.GetOne().GetGameType ();
			AddToTriggerList(key, task);
		}
        /// <summary>
		/// 添加触发任务  比如发送了网络请求以后触发
		/// </summary>
		public static void AddTriggerTask(uint triggerFirstCmd, uint triggerSecCmd,DelegateTask task){
            long key = triggerFirstCmd * 10000000L + triggerSecCmd;
			AddToTriggerList(key, task);
		}
		/// <summary>
		/// Adds the task to the list for key, creating the list when none exists yet.
		/// </summary>
		static void AddToTriggerList(long key, DelegateTask task){
			// Shares the TaskQueue lock with the timed queue.
			lock(TaskQueue){
				if (!TriggerTaskList.ContainsKey(key)) {
					TriggerTaskList[key] = new List<DelegateTask>();
				}
				TriggerTaskList[key].Add(task);
			}
		}
		/// <summary>
		/// 触发之前加入的任务队列进行处理 第一条命令
		/// </summary>
		public static void DoTriggerTask (uint triggerFirstCmd, uint triggerSecCmd){
			// Same key formula as the AddTriggerTask overloads, e.g. 3 and 12 give 30000012. Only
			// the first task for the key runs per call, later ones wait for later calls, and a key
			// with no tasks does nothing.
			long key=triggerFirstCmd * 10000000L + triggerSecCmd;

			if (TriggerTaskList.ContainsKey (key)) {
				if (TriggerTaskList[key].Count>0) {
					DelegateTask task=null;
					lock(TaskQueue){
						task = TriggerTaskList[key][0];
						TriggerTaskList[key].RemoveAt(0);
					}
					try{
						if(task!=null)task.Invoke();
					}catch(Exception e){
						UnityEngine.Debug.LogError("  --DoTriggerTask-Error - triggerFirstCmd " + triggerFirstCmd + " triggerSecCmd " + triggerSecCmd);
						UnityEngine.Debug.LogError ("  --GlobalTaskQueue-Message-  "+e.Message);
					}
				}
			}
		}
	}
}
