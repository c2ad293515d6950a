/*
 * Runs the persistent "nodie" object that lives across scenes. It sends heartbeat checks while a
 * game scene is connected, runs Manager.Process every frame, handles pause and quit, and provides
 * static helpers for the current scene and popup scaling. It also checks the server version,
 * downloads and installs a new package, picks the least-loaded game server from a JSON list, and
 * sets the render quality. The download code shares state through the www field and the needDown
 * flag: DownloadNewVersion starts the transfer, and OnDownloading polls the same www object to
 * drive the progress bar.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using LitJson;
using Demo.Common.View;
using System.IO;
using Demo.Common.Controller;
using SdkConnect;

namespace Demo
{
    public class Main : MonoBehaviour
    {
        public static GameObject instance = null;

        public static Main GetOne()
        {
            // The component is found through GOManager's FULL_PATH_NODIE key, not through the
            // static instance field.
            return GOManager.getOne().Get(GoKeys.FULL_PATH_NODIE).GetComponent<Main>();
        }

        /// <summary>
        /// Starts at 3 and is replaced by the clamped value from setPhoneModelConfig.
        /// </summary>
        public static int GolbalQuality = 3;
        private bool ischecked = false;
        private bool escapedown = false;
        private static bool isForce = false;

        private bool needDown = true;

        // Use this for initialization
        void Start()
        {
            // Keeps this object alive when scenes load, so the heartbeat loop in Update and the
            // static state survive scene changes.
            DontDestroyOnLoad(gameObject);
            
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            Window_Setting.InitAllConfig();

            PositionUtil.SetResolution();
        }

        private bool once = true;
        private float time = 0;
        // Update is called once per frame
        void Update()
        {
            // The heartbeat fires once during each even whole second of time. For example, time
            // 0.3 gives current 0 and fires; 1.4 resets once; 2.1 fires again. This comes to
            // roughly one check every two seconds.
            time += Time.deltaTime;
            int current = (int)time;
            if(current % 2 == 0)
            {
                if (once)
                {
                    // Heartbeats are only checked inside the fish, tower and small-game scenes,
                    // and only while the socket is connected. IsSmallGaming always returns false,
                    // so only the other two conditions matter.
                    if (IsBuyuGaming() || IsSmallGaming() || IsPaTaGaming())
                    {
                        if(GlobalSocket.GetInstance(false).isSocketConnect())
                        {
                            HeartBeatPackage.HeartBeatCheck();
                        }
                    }
                    once = false;
                }
            }
            else
            {
                once = true;
            }

            Manager.Process();
        }

        public static bool needConnect = false;

        //initial the `Main` instance
        public static void CreateNodie()
        {
            // Only the first call creates the object. The Main component added here runs Start,
            // which marks the object DontDestroyOnLoad.
            if (instance == null)
            {
                instance = new GameObject()
                {
                    name = "nodie"
                };

                instance.AddComponent<Main>();
                instance.AddComponent<Demo.Lib.GlobalTaskQueue>();
                instance.AddComponent<AudioListener>();
            }
        }


        #region 退出

        void OnApplicationPause()
        {
            UniWebDemo.OnOutClose();
        }

        void OnApplicationQuit()
        {
            // In the fish scenes, quitting is cancelled and routed to the menu's back action.
            // Elsewhere, the first quit attempt is cancelled and an exit dialog is shown instead.
            if (IsBuyuGaming())//捕鱼的退场处理
            {
                Application.CancelQuit();

                Demo.Buyu.View.MenuPanel.GetOne().OnBack(null);
            }
            else if (!isForce)//其他情况的处理
            {
                Application.CancelQuit();

                Window_Exit.showQuit();
                // After isForce is set, a later quit is no longer cancelled. ApplicationQuit sets
                // the same flag before it quits.
                isForce = true;
            }


        }

        public static void ApplicationQuit(GameObject button)
        {
            isForce = true;
            Application.Quit();
        }

        public IEnumerator CheckVersion()
        {
            // Only the first call does any work, because later calls return at once.
            if (ischecked)
            {
                yield break;
            }

            ischecked = true;

            VersionInfo currentInfo = GetCurrentVersion();
            VersionInfo serverInfo = GetServerVersionInfo();

            // A version of 0 means the value was never filled, which happens when
            // GetServerVersionInfo fails to fetch or parse the server data.
            if (currentInfo.version == 0 || serverInfo.version == 0)
            {
                yield break;
            }

            DebugLog.Info(currentInfo.version);
            DebugLog.Info(serverInfo.version);

            if (currentInfo.version < serverInfo.version)
            {
                // When the server is newer, needDown stays true unless a cached package already
                // exists and its MD5 matches the server's.
                string targetFile = getSetupFilePath();
                if (!File.Exists(targetFile))
                {
                    needDown = true;
                }
                else
                {
                    var md5 = FileUtil.GetFileMd5(targetFile);
                    DebugLog.Info("md5  " + md5);
                    needDown = md5 != serverInfo.md5;
                }

                if (needDown)
                {
                    yield break;
                }
                DebugLog.Info("Application.persistentDataPath  " + Application.persistentDataPath);
            }
        }

        private void AndroidDownload(GameObject button)
        {
            Application.OpenURL(((VersionInfo)button.GetComponent<GameObjectData>().Data).downloadUrl);
        }

        private void YesDown(GameObject button)
        {
            DebugLog.Info("------------ " + ((VersionInfo)button.GetComponent<GameObjectData>().Data).downloadUrl);
            StartCoroutine(DownloadNewVersion((VersionInfo)button.GetComponent<GameObjectData>().Data));
        }

        private GameObject showDownlaodProgress()
        {

            GameObject oriPrefab = ResManager.getOne().Load(ResKey.Common_DownloadProgress) as GameObject;
            GameObject instance = GameObject.Instantiate(oriPrefab) as GameObject;
            instance.transform.parent = Demo.Lib.GOManager.getOne().Get(GoKeys.FULL_PATH_CAMERA).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.transform.localScale = Vector3.one;

            return instance;
        }

        IEnumerator OnDownloading(float totalSize)
        {
            var downloadProgress = showDownlaodProgress();

            var bar = downloadProgress.GetComponent<ProgressBar>();
            while (true)
            {
                if (needDown && www.progress < 1)
                {
                    DebugLog.Info("   --- progress --- " + www.progress);
                    bar.UpdateProgress(www.progress, totalSize, www.progress * totalSize);
                }
                else
                {
                    Destroy(bar);

                    // The package is installed here only when needDown is false. When needDown is
                    // true, DownloadNewVersion installs it after its MD5 check.
                    if (!needDown)
                    {
                        SdkOthers.install(getSetupFilePath());
                    }
                    yield break;
                }
                yield return new WaitForSeconds(0.05f);
            }
        }
        #endregion

        public struct VersionInfo
        {
            public float version;
            public string downloadUrl;
            public string md5;
            public float size;
            public float compatVersion;
        }
        public static VersionInfo GetCurrentVersion()
        {
            // float.Parse follows the current culture's decimal separator.
            VersionInfo info = new VersionInfo() { version = float.Parse("1.50"), };
            return info;
        }

        public static VersionInfo GetServerVersionInfo()
        {
            VersionInfo info = new VersionInfo();
            string pageData;
            try
            {
                // Any exception from the request is logged, and a VersionInfo with every field at
                // its default is returned.
                pageData = NetUtil.HttpGetSystem(Define.getServerVersionUrl());
            }
            catch (System.Exception e)
            {
                DebugLog.Info("pageData " + e.Message);
                return info;
            }

            // The expected format is "version|md5|url|size", optionally followed by
            // "|compatVersion". For example, "1.6|abc|u|20" gives version 1.6 and size 20, and
            // compatVersion falls back to 1.6.
            string[] serverVersionInfo = pageData.Split('|');
            if (serverVersionInfo.Length < 4)
            {
                DebugLog.Info("serverVersionInfo 格式不对" + serverVersionInfo.Length);
                return info;
            }

            info.version = float.Parse(serverVersionInfo[0]);
            info.md5 = serverVersionInfo[1];
            info.downloadUrl = serverVersionInfo[2];
            info.size = float.Parse(serverVersionInfo[3]);

            if (serverVersionInfo.Length >= 5)
            {
                info.compatVersion = float.Parse(serverVersionInfo[4]);
            }
            else
            {
                info.compatVersion = info.version;
            }

            return info;

        }

        private IEnumerator DownloadNewVersion(VersionInfo info)
        {
            string url = info.downloadUrl;
            // www is kept in a field so the OnDownloading coroutine, started next, can read the
            // same request's progress.
            www = new WWW(url);
            StartCoroutine(OnDownloading(info.size));
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                DebugLog.Info("Load Filehash Failed");
                yield break;
            }
            byte[] byteSetupPackage = www.bytes;
            string path = getSetupPath();
            string filePath = getSetupFilePath();
            DebugLog.Info("path  " + path);
            // The cache directory is created before the package is written, so that FileStream can
            // create the file.
            Directory.CreateDirectory(path);
            FileStream fs = new FileStream(filePath, FileMode.Create);
            fs.Write(byteSetupPackage, 0, byteSetupPackage.Length);
            fs.Flush();
            fs.Close();

            var md5 = FileUtil.GetFileMd5(filePath);
            // If the MD5 is missing or does not match, the downloaded file is deleted and nothing
            // is installed.
            if (string.IsNullOrEmpty(info.md5) || md5 != info.md5)
            {
                DebugLog.Info("setup package md5 mismatch  " + md5);
                File.Delete(filePath);
                yield break;
            }

            if (needDown)
            {
                SdkOthers.install(filePath);
            }
        }

        public static string getSetupPath()
        {
            string path = Application.temporaryCachePath+"/";
            return path;
        }

        public static string getSetupFilePath()
        {
            // The package is saved under the temporary cache path. CheckVersion looks for this
            // same file to decide whether a download is needed.
            string filePath = Application.temporaryCachePath+"/lorberix.apk";
            return filePath;
        }

        private WWW www;

        public static void ShowGameVersion()
        {
            float version = GetCurrentVersion().version;

            GameObject labelVersion = GOManager.getOne().Get("labelVersion");

            if (labelVersion != null)
            {
                // Formats the version with two decimals, so 1.5 is shown as "1.50".
                labelVersion.GetComponent<UILabel>().text = "(版本号:" + version.ToString("0.00") + ")";
            }
        }
        
        public static bool IsBuyuGaming()
        {
            return SceneManager.GetCurrentScene() == "Buyu" || SceneManager.GetCurrentScene() == "BuyuDaJiang" 
                || SceneManager.GetCurrentScene() == "BuyuRace" || SceneManager.GetCurrentScene() == "BuyuPet"; 
        }

        public static bool IsPaTaGaming()
        {
            return SceneManager.GetCurrentScene() == "SmallGame" && Demo.Common.Model.Game.GetOne().isPlayingPaTa();
        }

        public static bool IsSmallGaming()
        {
            return false;
        }

        public static bool IsLobbyIdel()
        {
            return SceneManager.GetCurrentScene() == "main";
        }

        public static Vector3 GetPopupWindowScale()
        {
            if (IsBuyuGaming())
            {
                // The popup is scaled by 683/960, about 0.711, on every axis in the fish scenes.
                // In all other scenes the scale stays at 1.
                float popScale = 683.0f / 960.0f;
                return new Vector3(popScale, popScale, popScale);
            }
            return Vector3.one;
        }

        #region http 获取IP
        public struct ServerInfo
        {
            public string ip;
            public int port;
            public int amount;
        }

        public static System.Collections.Generic.List<ServerInfo> Servers = new System.Collections.Generic.List<ServerInfo>();

        void OnGUI()
        {
        }

        private void selectServerIP(string json)
        {
            DebugLog.Info(json);
            JsonData ret = JsonMapper.ToObject(json);
            DebugLog.Info(ret["result"]);

            // The server list is only replaced when result is 1 and msg is an array. In any other
            // case the previous list is kept, but a server is still chosen below.
            if ((int)ret["result"] == 1 && ret["msg"].IsArray)
            {
                Servers.Clear();
                for (int i = 0; i < ret["msg"].Count; i++)
                {
                    ServerInfo sip = new ServerInfo();
                    sip.ip = ret["msg"][i]["ip"].ToString();
                    sip.port = int.Parse(ret["msg"][i]["port"].ToString());
                    sip.amount = (int)ret["msg"][i]["amount"];
                    Servers.Add(sip);
                }
            }
            setServerIP(calcBatterServerIP());
        }

        private ServerInfo calcBatterServerIP()
        {
            ServerInfo betterIp = new ServerInfo();
            betterIp.ip = Define.serverIp;
            betterIp.port = Define.serverPort;
            // The server with the lowest amount wins, and ties keep the earlier entry. When the
            // list is empty, the Define defaults are kept. 9999999 is only a starting value for
            // the comparison, so a server with an amount at or above it is never chosen.
            int maxCount = 9999999;
            if (Servers.Count > 0)
            {
                foreach (ServerInfo sInfo in Servers)
                {
                    if (maxCount > sInfo.amount)
                    {
                        maxCount = sInfo.amount;
                        betterIp.ip = sInfo.ip;
                        betterIp.port = sInfo.port;
                    }
                }
            }
            return betterIp;
        }

        private void setServerIP(ServerInfo serverInfo)
        {
            Define.serverIp = serverInfo.ip;
            Define.serverPort = serverInfo.port;

            DebugLog.Info("当前的服务器ip为:  " + Define.serverIp);
            DebugLog.Info("当前的服务器port为:" + Define.serverPort);
        }

        IEnumerator HttpGet(string url)
        {
            WWW w = new WWW(url);
            yield return w;
            // On a request error, nothing is parsed and the current server settings stay as they
            // are.
            if (w.error == null)
            {
                string pageString = w.text;
                selectServerIP(pageString);
                Debug.LogError("------ " + pageString + " " + System.DateTime.Now.Ticks);
                yield break;
            }
        }

        IEnumerator GetPhoneModelConfig(string url)
        {
            // The url is not used, and quality is always set from the fixed string "5".
            setPhoneModelConfig("5");
            yield break;
        }

        private void setPhoneModelConfig(string str)
        {
            int quality = 5;

            try
            {
                // Text that cannot be parsed leaves the default of 5. The result is then clamped
                // to the range 1 to 5, so "0" becomes 1 and "9" becomes 5.
                quality = int.Parse(str);
            }
            catch { }

            if (quality < 1)
            {
                quality = 1;
            }
            if (quality > 5)
            {
                quality = 5;
            }

            DebugLog.Info("设置渲染质量" + quality);
            GolbalQuality = quality;
            LocalStorage.SetInt("QualityLevel", quality);
            QualitySettings.SetQualityLevel(quality);
        }

        private static void ScreenBrightness(int Brightness)
        {
            // The brightness is only raised, never lowered: it changes only when the current
            // brightness is below the requested value.
            if (SdkOthers.getScreenBrightness() < Brightness)
            {
                SdkOthers.setScreenBrightness(Brightness);
            }
        }
        #endregion
    }
}
