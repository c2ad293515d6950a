/*
 * Closes the panel it sits on: a click on ButtonGet deactivates this object.
 */
using UnityEngine;

namespace Demo.PaTa.View
{
    public class RulePanel : MonoBehaviour
    {
        public GameObject ButtonGet;
        void Start()
        {
            UIEventListener.Get(ButtonGet).onClick = onClick;
        }

        private void onClick(GameObject go)
        {
            this.gameObject.SetActive(false);
        }

    }
}
