/*
 * Caches GameObject.Find results per scene name and hands out a shared MonoBehaviour. GUIPos
 * scales rectangles from the 1920x1080 design size to the screen. Get answers only for the current
 * scene and returns null for any other. Clear empties the cache and drops the singleton, so the
 * next getOne builds a fresh manager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Lib
{
    class GOManager
    {
        public Dictionary<string, Dictionary<string, GameObject>> SceneGOMap = new Dictionary<string, Dictionary<string, GameObject>>();
        private static GOManager _instance = null;

        public static GOManager getOne()
        {
            if (_instance == null)
            {
                _instance = new GOManager();
            }
            return _instance;
        }

        public GameObject Get(string goName, string sceneName = "", bool isCache = true)
        {
            string curScene = SceneManager.GetCurrentScene();
            if (sceneName == string.Empty)
            {
                sceneName = curScene;
            }

            if (sceneName != curScene)
            {
                return null;
            }

            if (isCache == false)
            {
                return GameObject.Find(goName);
            }

            if (!SceneGOMap.ContainsKey(sceneName))
            {
                SceneGOMap[sceneName] = new Dictionary<string, GameObject>();
            }

            // A destroyed object compares equal to null under Unity's operator, so its stale entry
            // is looked up again. A name that Find cannot resolve is stored as null and retried on
            // the next call.
            if (!SceneGOMap[sceneName].ContainsKey(goName) || SceneGOMap[sceneName][goName] == null)
            {
                SceneGOMap[sceneName][goName] = GameObject.Find(goName);
            }

            return SceneGOMap[sceneName][goName];
        }


        public void Clear()
        {
            SceneGOMap.Clear();
            _instance = null;
        }

        private static MonoBehaviour globalMono = null;

        public static MonoBehaviour GetGlobalMono()
        {
            if (globalMono == null)
            {
                // Resolved once from the object named nodie; Clear does not reset this field.
                globalMono = getOne().Get("nodie").GetComponent<MonoBehaviour>();
            }

            return globalMono;
        }

    }

    class GUIPos
    {
        public static float UnitW
        {
            get { return (float)Screen.width / (float)Define.UIWidth; }
        }
        public static float UnitH
        {
            get { return (float)Screen.height / (float)Define.UIHeight; }
        }
        /// <summary>
        /// Example: on a 960x540 screen both units are 0.5, so (100, 200, 300, 400) becomes (50,
        /// 100, 150, 200).
        /// </summary>
        public static Rect GetRealRect(Rect solideRect)
        {
            return new Rect(solideRect.x * UnitW, solideRect.y * UnitH, solideRect.width * UnitW, solideRect.height * UnitH);
        }
    }


}
