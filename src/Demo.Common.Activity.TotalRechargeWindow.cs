/*
 * Builds the reward rows for one total-recharge activity inside the shared activity window. Show
 * loads the panel prefab, parents it under Window_Activites.GetParent(), stores the activity id
 * and calls setContent. setContent clones prefabItem once per entry of the model's item list and
 * hands each clone the id and entry key. The static instance keeps the last panel shown, so
 * Refresh can rebuild its rows after the model changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Common.Activity;





	
	public class TotalRechargeWindow: MonoBehaviour {
		
		public static GameObject instance;
		
		public GameObject prefabItem;
		
		public UILabel labelTips1;
		public UILabel labelTips2;
        public UILabel labelDescribe;
        public UILabel labelTime;

        private int modelId;
        private List<GameObject> cloneGameObject = new List<GameObject>();

        void Start()
        {
        }

        /// <summary>
        /// Rebuilds the list from scratch. Clones from an earlier call are destroyed and the list
        /// cleared first, so a call from Refresh replaces rows instead of adding to them.
        /// </summary>
        private void setContent()
        {
           prefabItem.transform.parent.parent.GetComponent<UIPanel>().depth = (int)Window_Activites.leftScoreViewDepth;
            TotalRechargeModel model = TotalRechargeModel.GetOne(modelId);
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            int count = 0;
            foreach (System.Collections.Generic.KeyValuePair<int, string> item in model.GetItemListData())
            {
                count++;
                // prefabItem serves only as a template. Each clone is activated explicitly because
                // the template itself is deactivated at the end of the first build.
                GameObject go = Instantiate(prefabItem);
                go.name = count + "";
                go.transform.parent = prefabItem.transform.parent;

                // Parks the clone far from view until the UIGrid lays the children out on its next
                // reposition.
                go.transform.localPosition = new Vector3(4000, 2000);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                cloneGameObject.Add(go);
                go.GetComponent<TotalRechargeItem>().SetData(modelId, item.Key);
            }
            // The template is hidden after cloning so it does not show as an extra row in the
            // grid.
            prefabItem.SetActive(false);
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            labelTime.text = model.GetTimeString();
            labelDescribe.text = model.GetDescription();
            labelTips2.text = model.GetTargetNum().ToString();
        }


        public static  void Show(int id)
        {
            if (Window_Activites.GetParent() == null)
            {
                // With no activity parent, nothing is created and instance keeps its earlier
                // value.
                return;
            }
            instance = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Activity/TotalRecharge"));
            instance.transform.parent = Window_Activites.GetParent();
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            // modelId has to be assigned before setContent, which reads it to fetch the model.
            instance.GetComponent<TotalRechargeWindow>().modelId = id;
            instance.GetComponent<TotalRechargeWindow>().setContent();
        }

        public static void Refresh()
        {
            if (instance != null)
            {
                instance.GetComponent<TotalRechargeWindow>().setContent();
            }
        }

        };
