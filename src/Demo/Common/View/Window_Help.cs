/*
 * Shows one help page at a time in a single shared window; show creates or raises it and selects a
 * page, and tab clicks select pages by the 1-based number Start stored on each tab.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    /// <summary>
    /// Help pages: tabs[i] opens pages[i]; show(n) opens page n (1-based), an unknown page the
    /// first one.
    /// </summary>
    public class Window_Help : MonoBehaviour
    {
        public static GameObject instance = null;

        public GameObject buttonClose;
        public GameObject[] tabs;
        public GameObject[] pages;

        int current = 1;

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            for (int i = 0; i < tabs.Length; i++)
            {
                // Tabs carry i + 1, matching the 1-based numbers showPage expects.
                GameObjectData.Get(tabs[i]).SetValue(i + 1);
                UIEventListener.Get(tabs[i]).onClick = OnTab;
            }
        }

        public static Window_Help GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_Help>();
            }
            return null;
        }

        public static void show(int page)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_HelpPanel_Window);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            GetOne().showPage(page);
        }

        void showPage(int page)
        {
            // Out-of-range numbers fall back to page 1: with three pages, show(0) and show(4) both
            // open the first.
            if (page < 1 || page > pages.Length)
            {
                page = 1;
            }
            current = page;
            for (int i = 0; i < pages.Length; i++)
            {
                // Every page is toggled, so only the current one stays active.
                pages[i].SetActive(i + 1 == current);
            }
        }

        void OnTab(GameObject go)
        {
            showPage((int)GameObjectData.Get(go).GetValue());
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
