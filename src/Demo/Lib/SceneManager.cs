/*
 * Switches Unity scenes asynchronously while holding back network messages until the new scene is
 * ready. LoadScene stops Manager from accepting messages and starts an async load with activation
 * held back. It also schedules AfterLoadScene for when GetLoadProgress reaches 100. A helper
 * object that survives the scene change keeps queueing ShowSceneActivation until that point, then
 * lets messages through again. All of these steps share the static async operation.
 */
using System;
using System.Collections;
using UnityEngine;

using Demo.Common.View;
using Demo.Common.Model;
using Demo.Buyu.View;
using Demo.Common.Network;
using Demo.Buyu.Network;

namespace Demo.Lib
{
    public class SceneManager
    {
        static private AsyncOperation async;
        /// <summary>
        /// Name of the last scene requested; LoadScene skips a repeat request for the same name
        /// unless force is true.
        /// </summary>
        private static string CurrentScene = "main";
        public static SceneManager sceneController;
        public static SceneManager GetOne()
        {
            if (sceneController == null)
            {
                sceneController = new SceneManager();
            }
            return sceneController;
        }
        public delegate void CallbackA<T>(T arg1);//无返回值的回调函数
        /// <summary>
        /// A panel argument overrides HallController.needShowPanel. When neither the argument nor
        /// an earlier value sets one, ShowPanel_Main is used.
        /// </summary>
        public void LoadMainScene(ShowPanel panel = ShowPanel.ShowPanel_None ,bool force=false)
        {
            if (panel != ShowPanel.ShowPanel_None)
            {
                HallController.needShowPanel = panel;
            }
            if (HallController.needShowPanel == ShowPanel.ShowPanel_None)
            {
                HallController.needShowPanel = ShowPanel.ShowPanel_Main;
            }

            LoadScene("main", force);
        }
        
        public void LoadScene(string sceneName,bool force=false)
        {
            DebugLog.Info("Define.sceneName " + sceneName);
            // CurrentScene changes as soon as loading starts, not when it finishes.
            if (CurrentScene != sceneName || force)
            {
                // Messages stay blocked until UnLockCanAddMessage sees progress reach 100.
                Manager.SetCanAddMessage(false);
                GOManager.GetGlobalMono().StartCoroutine(asyncLoad(sceneName));
                CurrentScene = sceneName;
                // StartCoroutine has already run asyncLoad up to its first yield, so async refers
                // to the new load and the callback waits for it.
                GetOne().CallbackAfterLoadScene<float>(AfterLoadScene, 1f);
            }
        }

        /// <summary>
        /// Runs once the new scene is active and its UI Root/Resolution object exists. It resets
        /// per-scene state, reapplies settings and resolution, and frees unused assets.
        /// </summary>
        private static void AfterLoadScene(float i)
        {
            GOManager.getOne().Clear();
            Window_Setting.InitAllConfig();
            PositionUtil.SetResolution();
            UserInfo.Role.OutsideGold=0;
            Resources.UnloadUnusedAssets();
            Downloader.isDownloading = false;
            if(!Main.IsBuyuGaming() && FunctionMenu.showActiveAlert){
                Ads.ShowOnce();
            }

            if (Main.IsBuyuGaming())
            {
                BossDead.Show(new Vector3(10000,0,0),1,true);
                BossLaiXi.preInstantiate();
            }
        }

        /// <summary>
        /// Polls about once a frame, updating the loading panel each time. It stops when progress
        /// reaches 100 and the UI root exists, then casts the stored delegate back to
        /// CallbackA&lt;T&gt; and calls it.
        /// </summary>
        IEnumerator wait<T>(Delegate CallbackFan, T parm)
        {
            while (true)
            {
                yield return new WaitForSeconds(0.0001f);
                DebugLog.Info(" GetLoadProgress ---------------------- " + GetLoadProgress());
                GameObject root = GOManager.getOne().Get("UI Root/Resolution");
                Window_Loading.OnChangeJinDu(GetLoadProgress());
                if (root != null && GetLoadProgress() >= 100)
                {
                    break;
                }
            }
            CallbackA<T> cb_Fun = CallbackFan as CallbackA<T>;
            cb_Fun(parm);
            DebugLog.Info("run here ");
        }
        public void CallbackAfterLoadScene<T>(CallbackA<T> cb, T param)
        {
            // With no load in flight (a null async reports 100), the callback runs immediately
            // instead of through a coroutine.
            if (GetLoadProgress() == 100.0f)
            {
                cb(param);
            }
            else
            {
                var e = wait<T>(cb, param);
                GOManager.GetGlobalMono().StartCoroutine(e);
            }
        }

        static IEnumerator asyncLoad(string sceneName)
        {
            async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
            // Held-back activation lets the load reach only 0.9 progress, so the old scene stays
            // until ShowSceneActivation allows the switch.
            async.allowSceneActivation = false;
            // Kept across the scene change so that the coroutine it hosts is not stopped when the
            // old scene's objects are destroyed.
            GameObject obj = new GameObject();
            GameObject.DontDestroyOnLoad(obj);
            obj.AddComponent<ForLoadScreen>().StartCoroutine((UnLockCanAddMessage(obj)));
            yield return async;
        }
        static IEnumerator UnLockCanAddMessage(GameObject obj)
        {
            for (; GetLoadProgress() < 100; )
            {
                // Activation is requested through GlobalTaskQueue on each pass rather than being
                // set directly inside this coroutine.
                GlobalTaskQueue.AddTask(ShowSceneActivation, 0);
                yield return new WaitForSeconds(0.0001f);
            }
            Manager.SetCanAddMessage(true);
            GameObject.Destroy(obj);
        }
        public static void ShowSceneActivation()
        {
            async.allowSceneActivation = true;
        }
        /// <summary>
        /// Maps Unity progress to 0-100 and moves values under 90 halfway toward 90; for example,
        /// 0.4 gives 40, then 40 + 25 = 65. A held-back load stops at 90 and reaches 100 only after
        /// activation. With no load started, it reports 100.
        /// </summary>
        public static float GetLoadProgress()
        {
            if (async == null)
            {
                return 100;
            }
            float progress = async.progress * 100;
            if (progress < 90)
            {
                progress += (90 - progress) / 2;
            }

            return progress;
        }
        public static string GetCurrentScene()
        {
            return CurrentScene;
        }
    }
}
