/*
 * Shows reward pop-ups one at a time. Each show call packs its arguments into an Entry; with no
 * window open it opens at once, otherwise it joins a static queue. OnOk destroys the window, runs
 * that entry's callback and then opens the next queued entry, so waiting rewards appear in the
 * order they were queued.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// Reward pop-up: a title, a text line and the rewarded items. A call while one is open waits
    /// in a queue and opens when the current one is closed. The button closes it and then runs the
    /// callback.
    /// </summary>
    public class Window_OpenGift : MonoBehaviour
    {
        public enum titleType
        {
            normal = 0,
            congregation = 1,
            levelUp = 2,
        }

        /// <summary>
        /// One pending or shown pop-up, with everything needed to draw it and the action for its
        /// button.
        /// </summary>
        class Entry
        {
            public List<CommonItemNum> items;
            public string title;
            public string text;
            public Action callback;
            public titleType type;
            public string buttonText;
        }

        public static GameObject instance = null;
        /// <summary>
        /// Entries waiting for the open pop-up to close; only OnOk takes from it.
        /// </summary>
        static Queue<Entry> waiting = new Queue<Entry>();

        public UILabel labelTitle;
        public UILabel labelText;
        public UISprite spriteTitle;
        public GameObject itemPrefab;
        public GameObject buttonOk;
        public UILabel labelButton;

        Entry current;
        List<GameObject> rows = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(buttonOk).onClick = OnOk;
        }

        public static Window_OpenGift GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_OpenGift>();
            }
            return null;
        }

        public static bool isShowing()
        {
            return instance != null;
        }

        /// <summary>
        /// items in the text form "itemId:num|itemId:num".
        /// </summary>
        public static void show(string items, string title, string text = "", int showMode = 0, Action callback = null, titleType type = titleType.normal, string buttonText = "领 取")
        {
            // The text is parsed into items first, then handled like the list overload.
            show(ArrayUtil.GetItemList(items), title, text, showMode, callback, type, buttonText);
        }

        /// <summary>
        /// showMode is passed 0 by every caller and changes nothing.
        /// </summary>
        public static void show(List<CommonItemNum> items, string title, string text = "", int showMode = 0, Action callback = null, titleType type = titleType.normal, string buttonText = "领 取")
        {
            Entry e = new Entry();
            // Null arguments become empty values, so setContent never meets a null list or string.
            e.items = items ?? new List<CommonItemNum>();
            e.title = title ?? string.Empty;
            e.text = text ?? string.Empty;
            e.callback = callback;
            e.type = type;
            e.buttonText = buttonText ?? string.Empty;
            // An entry is queued only while a pop-up exists; it opens later from OnOk.
            if (instance != null)
            {
                waiting.Enqueue(e);
                return;
            }
            open(e);
        }

        static void open(Entry e)
        {
            // open always creates a new window; callers reach it only with instance null.
            instance = WindowLoader.Create(ResKey.Common_Window_OpenGift);
            GetOne().setContent(e);
            SoundCommon.PlayUiCloseOpen();
        }

        void setContent(Entry e)
        {
            current = e;
            labelTitle.text = e.title;
            labelText.text = e.text;
            labelButton.text = e.buttonText;
            // The title sprite is picked by the enum number: levelUp gives "openGift_title_2".
            spriteTitle.spriteName = "openGift_title_" + (int)e.type;

            for (int i = 0; i < rows.Count; i++)
            {
                Destroy(rows[i]);
            }
            rows.Clear();
            itemPrefab.SetActive(true);
            for (int i = 0; i < e.items.Count; i++)
            {
                GameObject row = WindowLoader.CloneRow(itemPrefab);
                itemPrefab.SetActive(true);
                // The item id doubles as the icon sprite name.
                WindowLoader.SetSprite(row, "icon", e.items[i].itemId.ToString());
                WindowLoader.SetText(row, "name", Items.getItemNameById(e.items[i].itemId));
                WindowLoader.SetText(row, "num", FormatOutput.GetItemShow(e.items[i].itemId, e.items[i].itemNum));
                rows.Add(row);
            }
            itemPrefab.SetActive(false);
            WindowLoader.Reposition(itemPrefab);
        }

        void OnOk(GameObject go)
        {
            // The callback is read before the window, and current with it, is destroyed.
            Action cb = current != null ? current.callback : null;
            // instance is cleared before the callback, so a show inside the callback opens at once
            // rather than waiting in the queue, and the queued entries then wait for that pop-up's
            // OK.
            instance = null;
            Destroy(gameObject);
            if (cb != null)
            {
                cb();
            }
            // The next waiting reward opens after this one is gone, unless the callback opened one.
            if (instance == null && waiting.Count > 0)
            {
                open(waiting.Dequeue());
            }
        }
    }
}
