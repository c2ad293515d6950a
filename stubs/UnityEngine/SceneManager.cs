// Stand-in for the Unity engine: scenes. There are no scene files: the start program (host/)
// registers a build action per scene name (SceneManager.RegisterScene); loading a scene destroys
// the root objects that are not DontDestroyOnLoad and runs that action. Every GameObject made
// while the action runs is a placeholder (GameObject.isPlaceholder), and Awake/OnEnable of the
// components added during it run after the whole scene is built, as the engine does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction, IEngineWait
    {
        internal bool m_Done;
        internal float m_Progress;
        internal bool m_Allow = true;
        internal string m_Scene;   // set for scene loads

        public float progress => m_Progress;
        public bool allowSceneActivation { get => m_Allow; set => m_Allow = value; }
        public event Action<AsyncOperation> completed;

        bool IEngineWait.IsDone => m_Done;

        internal void Complete()
        {
            m_Done = true;
            m_Progress = 1f;
            var c = completed;
            if (c != null)
            {
                try { c(this); } catch (Exception e) { Engine.LogException(e); }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        internal string m_Name;
        public string name => m_Name;
        /// <summary>The root objects of the loaded scene (here also the DontDestroyOnLoad ones), in order.</summary>
        public GameObject[] GetRootGameObjects() => GameObject.s_Roots.ToArray();
        public override string ToString() => m_Name;
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> s_Table = new Dictionary<string, Action>();
        internal static Scene s_Active;
        internal static string s_PendingLoad;
        internal static readonly List<AsyncOperation> s_AsyncOps = new List<AsyncOperation>();

        /// <summary>Stand-in only: the scene table. build makes the scene's objects and components.</summary>
        public static void RegisterScene(string name, Action build)
        {
            s_Table[name] = build;
        }

        public static Scene GetActiveScene() => s_Active;

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!CheckScene(sceneName)) return;
            s_PendingLoad = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!CheckScene(sceneName)) return null;
            var op = new AsyncOperation { m_Scene = sceneName };
            s_AsyncOps.Add(op);
            return op;
        }

        static bool CheckScene(string name)
        {
            if (name != null && s_Table.ContainsKey(name)) return true;
            // the engine logs this and loads nothing
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings (here: the start's scene table, SceneManager.RegisterScene)");
            return false;
        }

        /// <summary>Called by the frame loop at the start of a frame.</summary>
        internal static void ProcessLoads()
        {
            // async loads: one frame to "load" (progress 0.9), then activate when allowed
            for (int i = 0; i < s_AsyncOps.Count; i++)
            {
                var op = s_AsyncOps[i];
                if (op.m_Progress < 0.9f) { op.m_Progress = 0.9f; continue; }
                if (op.m_Allow)
                {
                    s_AsyncOps.RemoveAt(i);
                    DoLoad(op.m_Scene);
                    op.Complete();
                    return;   // one scene change per frame
                }
            }
            if (s_PendingLoad != null)
            {
                string n = s_PendingLoad;
                s_PendingLoad = null;
                DoLoad(n);
            }
        }

        internal static void DoLoad(string name)
        {
            // unload: destroy the roots that are not DontDestroyOnLoad
            foreach (var go in GameObject.s_Roots.ToArray())
                if (!go.m_DontDestroy) Object.DestroyImmediate(go);
            s_Active = new Scene { m_Name = name };
            Engine.BeginBuild();
            try { s_Table[name]?.Invoke(); }
            catch (Exception e) { Engine.LogException(e); }
            finally { Engine.EndBuild(); }
        }

        internal static void Reset()
        {
            s_Active = default(Scene);
            s_PendingLoad = null;
            s_AsyncOps.Clear();
        }
    }
}
