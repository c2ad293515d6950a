using UnityEngine;

namespace Demo.Common.View
{
    /// <summary>
    /// An on/off switch button (settings). m_bon is the state the switch shows. A click turns it
    /// over at the end of the frame, so the click handlers of the window read the state from
    /// before the click.
    /// </summary>
    public class ControlButtonOnOff : MonoBehaviour
    {
        public bool m_bon = true;
        public GameObject onObject;     // shown while on
        public GameObject offObject;    // shown while off

        private bool toggleAtFrameEnd = false;

        /// <summary>
        /// Sets the state without a click (the stored setting when the window opens).
        /// </summary>
        public void initSwith(bool isOn)
        {
            m_bon = isOn;
            toggleAtFrameEnd = false;
            Refresh();
        }

        void OnClick()
        {
            toggleAtFrameEnd = true;
        }

        void LateUpdate()
        {
            if (toggleAtFrameEnd)
            {
                toggleAtFrameEnd = false;
                m_bon = !m_bon;
                Refresh();
            }
        }

        void Refresh()
        {
            if (onObject != null)
            {
                onObject.SetActive(m_bon);
            }
            if (offObject != null)
            {
                offObject.SetActive(!m_bon);
            }
        }
    }
}
