using UnityEngine;

namespace Demo.Lib
{

    public class Define
    {
        public const long Ticks1Second = 10000000;

        public const string UNITY_SCENE_MAIN = "main";
        public const string UNITY_SCENE_BUYU_INGAME = "Buyu";
        public const string UNITY_SCENE_BUYU_DAJIANG = "BuyuDaJiang";
        public const string UNITY_SCENE_BUYU_RACE = "BuyuRace";
        public const string UNITY_SCENE_SmallGame = "SmallGame";
        public const string UNITY_SCENE_BuyuPet = "BuyuPet";

        public const string UIROOT_PATH = "UI Root/Resolution";

        public static bool fastCannonMultiple
        {
            get { return false; }
        }

        public static string WebService = string.Empty;
        public static string PopupAdUrl = string.Empty;

        public static string gatewayTag = string.Empty;
        public const string GameConfigUrl = "http://gateway.example/gateway.php";

        public const string GameConfigIp = "http://203.0.113.10/gateway.php";
        public static bool isShiMing = true;
#if UNITY_WEBPLAYER
        public static string hostName = string.Empty;
        public static string serverIp = string.Empty;
#elif UNITY_EDITOR
        public static string hostName = string.Empty;
        public static string serverIp = string.Empty;
#else
        public static string hostName = string.Empty;
        public static string serverIp = string.Empty;
#endif
        public static int serverPort = 0;  
        public static bool isNewServer = true;

        public static string loginType = "ip";

        //版本控制
        public const string serverVersionUrl = "";  
        public const string localVersionInfo = "1.50";  
        public const string localVersion_little = "5";    

        public static string getServerVersionUrl()
        {            
            return "" + SdkConnect.SdkOthers.getCpsID();
        }    

        public const string getServerIpUrl = "";   

        public const int normalFrameRate = 30;
        public const int webViewFrameRate = 2;
        public const int UIWidth = 1920;
        public const int UIHeight = 1080;
        public  const int ServerDeviationInterval = 3;

        public static  LogMode mode = LogMode.error;

        public const string yonghuXieyiUrl = "http://agreement.example/service.html";
    }
}
