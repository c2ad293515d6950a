/*
 * Fetches activity notices over HTTP into a shared static list and shows them as a tab column
 * beside a detail page, or swaps the page for a phone-binding view. GetActivyInfo starts the
 * request; OnActivityInfo parses the reply, replaces entries and redraws an open board. Show
 * creates or raises the single window, picks the page and calls Refresh, which rebuilds the tabs
 * from entries and then calls showPage. Tab clicks only change currentType or currentIndex and
 * call showPage, without rebuilding tabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Common.View
{
    /// <summary>
    /// Activity / notice board. The left column has one tab per board entry fetched from the web
    /// service (GetActivyInfo), plus a phone-binding tab while the phone is not bound. The right
    /// side shows the chosen entry, or the hosted Window_BindPhone page.
    /// </summary>
    public class Window_ActivitiesBoardPanel : MonoBehaviour
    {
        /// <summary>
        /// One notice as parsed from the service reply; a field missing in the JSON becomes an
        /// empty string, never null.
        /// </summary>
        public class BoardEntry
        {
            public string title;
            public string content;
            public string picUrl;
        }

        public static GameObject instance = null;

        /// <summary>
        /// Board entries from the last GetActivyInfo reply, in the order the service sent them.
        /// </summary>
        public static List<BoardEntry> entries = new List<BoardEntry>();

        public GameObject buttonClose;
        public GameObject tabPrefab;
        public GameObject tabBindPhone;
        public GameObject pageNotice;
        public UILabel labelTitle;
        public UILabel labelContent;
        public UITexture texturePic;
        public GameObject pageBindPhone;

        /// <summary>
        /// none means a notice page and bindPhone the hosted binding page; Show, Refresh and the
        /// tab handlers change it.
        /// </summary>
        ActivityType currentType = ActivityType.none;
        /// <summary>
        /// Index into entries of the notice on display; Refresh resets it to 0 when the list has
        /// shrunk below it.
        /// </summary>
        int currentIndex = 0;
        List<GameObject> tabs = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(tabBindPhone).onClick = OnTabBindPhone;
        }

        public static Window_ActivitiesBoardPanel GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_ActivitiesBoardPanel>();
            }
            return null;
        }

        public static void Show(ActivityType type = ActivityType.none)
        {
            if (instance == null)
            {
                instance = WindowLoader.Create(ResKey.Common_Window_ActivitiesBoardPanel);
            }
            else
            {
                WindowLoader.Raise(instance);
            }
            // A bound phone has no binding page, so that request falls back to the first entry.
            if (type == ActivityType.bindPhone && UserInfo.Role != null && UserInfo.Role.isBindPhone)
            {
                type = ActivityType.none;
            }
            // currentIndex goes back to 0 on every Show, so reopening always starts on the first
            // notice.
            GetOne().currentType = type;
            GetOne().currentIndex = 0;
            GetOne().Refresh();
        }

        /// <summary>
        /// Fetches the board entries from the web service; an open board is redrawn when they
        /// arrive.
        /// </summary>
        public static void GetActivyInfo()
        {
            // A global MonoBehaviour runs the request coroutine, so the fetch works with the board
            // closed; without one the call does nothing.
            MonoBehaviour mono = GOManager.GetGlobalMono();
            if (mono == null)
            {
                return;
            }
            mono.StartCoroutine(NetUtil.HttpGet(WebViewConfig.getUrl((int)MyWebView.Type.activityBoard), OnActivityInfo));
        }

        static void OnActivityInfo(string json)
        {
            try
            {
                JsonData map = JsonMapper.ToObject(json);
                // A nonzero ret leaves the previous entries in place. A reply that fails to parse
                // throws into the catch below, which also keeps the old list.
                if ((int)map["ret"] != 0)
                {
                    return;
                }
                List<BoardEntry> list = new List<BoardEntry>();
                JsonData arr = map["list"];
                for (int i = 0; i < arr.Count; i++)
                {
                    BoardEntry e = new BoardEntry();
                    e.title = arr[i].Keys.Contains("title") ? arr[i]["title"].ToString() : string.Empty;
                    e.content = arr[i].Keys.Contains("content") ? arr[i]["content"].ToString() : string.Empty;
                    e.picUrl = arr[i].Keys.Contains("picUrl") ? arr[i]["picUrl"].ToString() : string.Empty;
                    list.Add(e);
                }
                // The list is built whole and swapped in at the end, so a failure midway never
                // leaves a partial board.
                entries = list;
                if (GetOne() != null)
                {
                    GetOne().Refresh();
                }
            }
            catch (Exception e)
            {
                DebugLog.Error("活动公告解析失败:" + e.Message);
            }
        }

        /// <summary>
        /// Redraws tabs and page from the current state (entries, phone bound or not).
        /// </summary>
        public void Refresh()
        {
            // Binding the phone while the board is open hides the binding tab here and moves a
            // page showing it back to the notices.
            bool bound = UserInfo.Role != null && UserInfo.Role.isBindPhone;
            if (bound && currentType == ActivityType.bindPhone)
            {
                currentType = ActivityType.none;
            }
            tabBindPhone.SetActive(!bound);

            // Old tabs are destroyed and cloned again from tabPrefab on every Refresh; each new
            // tab keeps its entry index in GameObjectData for OnTab.
            for (int i = 0; i < tabs.Count; i++)
            {
                Destroy(tabs[i]);
            }
            tabs.Clear();
            tabPrefab.SetActive(true);
            for (int i = 0; i < entries.Count; i++)
            {
                GameObject tab = WindowLoader.CloneRow(tabPrefab);
                tabPrefab.SetActive(true);
                WindowLoader.SetText(tab, "Label", entries[i].title);
                GameObjectData.Get(tab).SetValue(i);
                UIEventListener.Get(tab).onClick = OnTab;
                tabs.Add(tab);
            }
            // The prefab is hidden afterwards, so it only serves as the template and is not shown
            // as a tab.
            tabPrefab.SetActive(false);
            WindowLoader.Reposition(tabPrefab);

            if (currentIndex >= entries.Count)
            {
                currentIndex = 0;
            }
            showPage();
        }

        void showPage()
        {
            bool bindPage = currentType == ActivityType.bindPhone;
            pageBindPhone.SetActive(bindPage);
            pageNotice.SetActive(!bindPage);
            if (bindPage)
            {
                // The binding page component is added on the first visit only; later visits reuse
                // it.
                if (pageBindPhone.GetComponent<Window_BindPhone>() == null)
                {
                    pageBindPhone.AddComponent<Window_BindPhone>();
                }
                return;
            }
            // With no entries the page shows a placeholder text and an empty title instead of
            // indexing the empty list.
            if (entries.Count == 0)
            {
                labelTitle.text = string.Empty;
                labelContent.text = "暂无活动";
                return;
            }
            BoardEntry e = entries[currentIndex];
            labelTitle.text = e.title;
            labelContent.text = e.content;
            // Without a picture URL the texture is left as it was.
            if (!string.IsNullOrEmpty(e.picUrl))
            {
                StartCoroutine(FileUtil.LoadImage(e.picUrl, texturePic));
            }
        }

        void OnTab(GameObject go)
        {
            currentType = ActivityType.none;
            currentIndex = (int)GameObjectData.Get(go).GetValue();
            showPage();
        }

        void OnTabBindPhone(GameObject go)
        {
            currentType = ActivityType.bindPhone;
            showPage();
        }

        public void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }
    }
}
