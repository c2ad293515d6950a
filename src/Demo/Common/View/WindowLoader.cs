using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    /// <summary>
    /// Builds a window from its prefab key under "UI Root/Resolution" and puts it above the panels
    /// already open, the way each hall window does it by hand.
    /// </summary>
    public static class WindowLoader
    {
        public static GameObject Create(ResKey key)
        {
            return create(ResManager.getOne().Load(key, string.Empty) as GameObject);
        }

        /// <summary>
        /// For windows that have no ResKey: a Resources path.
        /// </summary>
        public static GameObject Create(string resourcesPath)
        {
            return create(Resources.Load(resourcesPath) as GameObject);
        }

        static GameObject create(GameObject prefab)
        {
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            Raise(go);
            return go;
        }

        /// <summary>
        /// A fresh depth on every call keeps a reopened window on top.
        /// </summary>
        public static void Raise(GameObject go)
        {
            UIPanel panel = go.GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.depth = PanelDepth.getDepth();
                panel.sortingOrder = 400;
            }
        }

        /// <summary>
        /// Clones a row template under the same parent, shown; the template itself is hidden.
        /// </summary>
        public static GameObject CloneRow(GameObject template)
        {
            GameObject obj = GameObject.Instantiate(template) as GameObject;
            obj.transform.parent = template.transform.parent;
            obj.transform.localPosition = template.transform.localPosition;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.SetActive(true);
            template.SetActive(false);
            return obj;
        }

        /// <summary>
        /// Sets the text of the UILabel on the child at path (or on go itself when path is empty).
        /// A missing child is skipped.
        /// </summary>
        public static void SetText(GameObject go, string path, string text)
        {
            Transform t = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
            if (t != null && t.GetComponent<UILabel>() != null)
            {
                t.GetComponent<UILabel>().text = text;
            }
        }

        public static void SetSprite(GameObject go, string path, string spriteName)
        {
            Transform t = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
            if (t != null && t.GetComponent<UISprite>() != null)
            {
                t.GetComponent<UISprite>().spriteName = spriteName;
            }
        }

        public static void Reposition(GameObject template)
        {
            if (template.transform.parent != null && template.transform.parent.GetComponent<UIGrid>() != null)
            {
                template.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            }
        }
    }
}
