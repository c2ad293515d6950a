/*
 * Drives the loading screen: it caps the window resolution, starts resource preloading, plays a
 * timed splash sequence, and only then loads the "main" scene. The splash coroutine sets
 * canLoadNewScene at its end, and loadMainScene polls that flag through GlobalTaskQueue every 0.1
 * s. The scene load holds activation until Update sees progress reach 90 and schedules
 * ShowSceneActivation once. OnPreloading cuts the splash wait short once preloading passes 90%.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.View;
using SdkConnect;
namespace Demo{
	public class LoadingScene : MonoBehaviour
	{
		public UISprite sprite1;
		public UISprite sprite2;
		public UISprite spriteBg;
		public UISprite other;
		private bool canLoadNewScene=false;
		private float preloadProgress=0f;
		private AsyncOperation async;
		bool isSettedShow=false;
		private float progress = 0; 
		private bool continueWait=true;
		private string tips=string.Empty;
		string tips1="正在加载资源...";
		string tips2="正在加载场景...";
		string tips3="正在检查版本更新...";
		void Start () {
			//游戏最高分辨率
			if(Screen.currentResolution.width>1600){
				Screen.SetResolution(1600,900,false);
			}else{
				Screen.SetResolution(1280,720,false);
			}
			Demo.Common.View.Window_Loading.instance=gameObject;
			StartCoroutine(
				ResManager.getOne().preLoad(
					loadMainScene,OnPreloading)
			);
			StartCoroutine(aaa());
		}
		private IEnumerator aaa (){
			yield return new WaitForSeconds (3f);
			SdkOthers.HttpLog((int)CPSLogCode.PAGE_PATCHSUCCESS);
			if (IsShowYXLInfo()) {
				TweenUtil.TweenAlpha (sprite1.gameObject, 1, 0.1f, 1, 0, UITweener.Style.Once, UITweener.Method.Linear);
				yield return new WaitForSeconds(1f);
				sprite1.gameObject.SetActive(false);
				sprite2.gameObject.SetActive(true);
				TweenUtil.TweenAlpha (sprite2.gameObject, 0.1f, 1, 1, 0, UITweener.Style.Once, UITweener.Method.Linear);
				yield return new WaitForSeconds(3f);
			} else {
				yield return new WaitForSeconds(4f);
				TweenUtil.TweenAlpha (sprite1.gameObject, 1, 0.1f, 1, 0, UITweener.Style.Once, UITweener.Method.Linear);
			}
			// Waits up to 100 × 0.5 s = 50 s; once OnPreloading clears continueWait the remaining
			// iterations no longer yield, so the loop ends at once.
			for(int i=0;i<100;i++){
				if (continueWait) {
					yield return new WaitForSeconds(0.5f);
				}
			}
			TweenUtil.TweenAlpha (sprite2.gameObject, 1, 0, 1, 0, UITweener.Style.Once, UITweener.Method.Linear);
			yield return new WaitForSeconds(1f);
			canLoadNewScene=true;
			
		}
		/// <summary>
		/// Always true, so aaa takes its first branch.
		/// </summary>
		private bool IsShowYXLInfo(){
			return true;
		}
		private void loadMainScene(){
			if (!canLoadNewScene) {
				// Called before the splash ends, it reschedules itself 0.1 s later instead of
				// loading.
				GlobalTaskQueue.AddTask(loadMainScene,0.1f);
				return;
			}
			StartCoroutine (asyncLoad ("main"));
		}
		void OnPreloading(){
			preloadProgress++;
			//进度条显示
			float tmp=(float)(preloadProgress / ResManager.getOne().NeedLoadCount());
			if(tmp>0.9f){
				continueWait=false;
			}
		}
		IEnumerator asyncLoad(string sceneName)
		{
			yield return new WaitForSeconds(0.1f);
			this.async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
			//不允许加载完成后自动切换场景
			async.allowSceneActivation = false;
			isSettedShow = false;
			yield return async; 
		}

		//加载完设置强切场景入口
		void ShowSceneActivation(){
			this.async.allowSceneActivation = true;
		}
		void Update()
		{
			//进度条大于90向场景入口提交强切请求
			//进度值一般从0-0.9
			if (Window_Loading.instance!=null && async != null)
			{
				//当前进度
				progress = async.progress * 100;
				//设置进度条显示
				if(progress < 10){
					// Example: async.progress 0.5 gives 50, which picks tips2.
					tips = tips1;
				}else if(progress < 89){
					tips = tips2;
				}else{
					tips = tips3;
				}
				// With activation held, Unity reports progress only up to 0.9, so 90 means the
				// scene is loaded; isSettedShow keeps the activation task from being queued every
				// frame.
				if(progress >= 90 && !isSettedShow){
					GlobalTaskQueue.AddTask(ShowSceneActivation);
					isSettedShow = true;
				}
			}
		}
	}
}
