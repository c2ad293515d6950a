/*
 * Builds a cannon selection window from a hidden row template. Show creates the window once and
 * calls ShowType, which throws away the old rows and adds one row per choice of the chosen tab,
 * storing each choice's id on its row through GameObjectData. A click on a row reads that id back
 * and, depending on the tab shown, sends either the change-cannon or the change-skin request,
 * plays a sound and closes the window. The static instance holds the single open window and is
 * cleared on every close, so the next Show builds a new one.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    /// <summary>
    /// Cannon change window: the "cannon" tab lists owned cannons (default cannon 1 plus
    /// UserCannons), picking one sends 208; the "skin" tab lists the plain cannon (skin 0) and the
    /// owned skins (the 261 list), picking one sends 264. The server pushes the result to the
    /// cannon as 210 / 266. The unlock button opens the cannon shop (UnlockPaoPanel) to buy
    /// cannons not owned.
    /// </summary>
    public class PaoChange : MonoBehaviour
    {
        public enum PaoType
        {
            vipPao = 0,     //cannon
            skinPao = 1,    //skin
        }

        public GameObject buttonVipTab;
        public GameObject buttonSkinTab;
        public GameObject buttonClose;
        public GameObject buttonUnlock;
        public GameObject itemTemplate;     //one row, child LabelName
        public GameObject grid;

        /// <summary>
        /// Decides which request a row click sends. ShowType is the only place that sets it, and it
        /// rebuilds the rows at the same time, so rows and tab always match.
        /// </summary>
        public PaoType currentType = PaoType.vipPao;
        public List<GameObject> rows = new List<GameObject>();

        /// <summary>
        /// Holds the window's root object, not the component; GetOne returns null while no window
        /// is open.
        /// </summary>
        private static GameObject instance = null;

        public static PaoChange GetOne()
        {
            return instance != null ? instance.GetComponent<PaoChange>() : null;
        }

        public static void Show(PaoType type)
        {
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_PaoChangePanel) as GameObject;
                instance = Object.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.name = "PaoChange";
                // Gives the new window a depth from PanelDepth so it draws in front of what is
                // already open.
                if (instance.GetComponent<UIPanel>() != null)
                {
                    instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                }
            }
            // Start has not run yet at this point, so the tab and close buttons get their handlers
            // a frame later; the rows get theirs in AddRow.
            GetOne().ShowType(type);
        }

        void Start()
        {
            UIEventListener.Get(buttonVipTab).onClick = go => ShowType(PaoType.vipPao);
            UIEventListener.Get(buttonSkinTab).onClick = go => ShowType(PaoType.skinPao);
            UIEventListener.Get(buttonClose).onClick = OnClose;
            UIEventListener.Get(buttonUnlock).onClick = OnUnlock;
        }

        void OnUnlock(GameObject go)
        {
            // Closes this window first so only the shop remains open.
            OnClose(null);
            UnlockPaoPanel.Show();
        }

        void OnClose(GameObject go)
        {
            instance = null;
            Destroy(gameObject);
        }

        /// <summary>
        /// Cannon IDs to pick from, in ascending order, always with the default cannon.
        /// </summary>
        public static List<int> GetCannonIds()
        {
            // Example: if the map holds cannons 5 and 2 and the default id were 1, the default is
            // appended and the sort gives [1, 2, 5]. An empty map gives just the default.
            List<int> ids = new List<int>(UserCannons.cannonMap.Keys);
            if (!ids.Contains(UserCannons.DefaultCannonId))
            {
                ids.Add(UserCannons.DefaultCannonId);
            }
            ids.Sort();
            return ids;
        }

        public void ShowType(PaoType type)
        {
            currentType = type;
            foreach (GameObject row in rows)
            {
                Destroy(row);
            }
            rows.Clear();
            // The template stays hidden so it never appears in the list itself.
            itemTemplate.SetActive(false);
            if (type == PaoType.vipPao)
            {
                foreach (int cannonId in GetCannonIds())
                {
                    AddRow("pao_" + cannonId, Cannons.getCannonById(cannonId).name, cannonId);
                }
            }
            else
            {
                // Skin id 0 is the plain cannon, labelled with the name of the cannon the player's
                // own Pao uses now.
                AddRow("skin_0", Cannons.getCannonById(Pao.GetRolePao().GetCannonId()).name, 0);
                foreach (int skinId in UserCannons.skinList)
                {
                    AddRow("skin_" + skinId, Cannons.getSkinById(skinId).skinName, skinId);
                }
            }
            if (grid != null && grid.GetComponent<UIGrid>() != null)
            {
                grid.GetComponent<UIGrid>().Reposition();
            }
        }

        private void AddRow(string name, string text, int id)
        {
            GameObject row = Instantiate(itemTemplate) as GameObject;
            // Falls back to the template's own parent when no grid is set.
            row.transform.parent = (grid != null ? grid : itemTemplate.transform.parent.gameObject).transform;
            row.transform.localScale = Vector3.one;
            row.name = name;
            // A clone of the hidden template starts inactive, so it has to be switched on.
            row.SetActive(true);
            // Uses the id as the label when the config has no name.
            row.transform.Find("LabelName").GetComponent<UILabel>().text = string.IsNullOrEmpty(text) ? id.ToString() : text;
            GameObjectData.Get(row).SetValue((object)id);
            UIEventListener.Get(row).onClick = OnSelect;
            rows.Add(row);
        }

        void OnSelect(GameObject go)
        {
            // This is the id stored by AddRow; whether it is a cannon id or a skin id depends on
            // currentType.
            int id = (int)GameObjectData.Get(go).GetValue();
            if (currentType == PaoType.vipPao)
            {
                RequestSender.Send_CHANGE_CANNON_REQUEST(id);
            }
            else
            {
                RequestSender.Send_CHANGE_CANNON_SKIN_REQUEST(id);
            }
            SoundCommon.PlayChangeCannon();
            OnClose(null);
        }
    }
}
