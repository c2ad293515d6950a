/*
 * Instantiates a named GameObject asset from the asset bundle held by the shared WWW loader and
 * parents it under the UI resolution root with zeroed local position and unit scale. If the loader
 * reports an error, loadResource does nothing.
 */
using UnityEngine;

namespace Demo.Lib
{
    class ABManager
    {
        public const bool DEBUGMODE = false;

        public static GameObject LoadedGameObject = new GameObject();
        public static WWW ResLoader;


        public static ABManager instance = null;
        public static ABManager GetOne()
        {
            if (instance == null)
            {
                instance = new ABManager();
            }
            return instance;
        }
        
        public void loadResource(string assetName = "")
        {
            if (ResLoader.error != null)
            {
                return;
            }
            LoadedGameObject = ResLoader.assetBundle.LoadAsset(assetName) as GameObject;
            GameObject instance = GameObject.Instantiate(LoadedGameObject);
            instance.name = assetName;
            instance.transform.parent = GameObject.Find("UI Root/Resolution").transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            // Unload(false) releases the bundle but keeps the instance just created;
            // LoadedGameObject is then cleared.
            ResLoader.assetBundle.Unload(false);
            LoadedGameObject = null;
        }
    }
}
