// Stand-in for the Unity engine: Component and Behaviour. Component also carries the life-cycle
// state the frame loop (Engine) uses: Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy
// are found by name (any access level) and called as the engine does.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_EnableCalled, m_Started;

        public Component() { m_GameObject = GameObject.s_Constructing; }

        public GameObject gameObject => m_GameObject;
        public Transform transform => (object)m_GameObject == null ? null : m_GameObject.transform;

        public override string name
        {
            get => (object)m_GameObject == null ? m_Name : m_GameObject.name;
            set { if ((object)m_GameObject != null) m_GameObject.name = value; else m_Name = value; }
        }

        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type t) => m_GameObject.GetComponentInChildren(t);
        public Component GetComponentInChildren(Type t, bool includeInactive) => m_GameObject.GetComponentInChildren(t, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type t) => m_GameObject.GetComponentsInChildren(t);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) => m_GameObject.GetComponentsInChildren(t, includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public Component GetComponentInParent(Type t) => m_GameObject.GetComponentInParent(t);
        public T[] GetComponentsInParent<T>() => m_GameObject.GetComponentsInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive) => m_GameObject.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName) => m_GameObject.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, object parameter) => m_GameObject.BroadcastMessage(methodName, parameter);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => m_GameObject.BroadcastMessage(methodName, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => m_GameObject.BroadcastMessage(methodName, parameter, options);
        public void SendMessageUpwards(string methodName) => m_GameObject.SendMessageUpwards(methodName);
        public void SendMessageUpwards(string methodName, object value) => m_GameObject.SendMessageUpwards(methodName, value);
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => m_GameObject.SendMessageUpwards(methodName, options);
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessageUpwards(methodName, value, options);

        // ---------------- life cycle (stand-in internals) ----------------

        internal virtual bool IsEnabledSelf => true;

        /// <summary>The object became active in the hierarchy (or the component was added to an active one).</summary>
        internal void OnGoActivated()
        {
            if (Engine.s_Building) { Engine.s_Deferred.Add(this); return; }
            var h = Engine.Hooks(GetType());
            if (!m_Awoken)
            {
                m_Awoken = true;
                Engine.Register(this);
                if (h.Awake != null) Engine.SafeInvoke(this, h.Awake, null);
                if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
            }
            if (IsEnabledSelf && !m_EnableCalled)
            {
                m_EnableCalled = true;
                if (h.OnEnable != null) Engine.SafeInvoke(this, h.OnEnable, null);
            }
        }

        internal void OnGoDeactivated()
        {
            if (m_EnableCalled)
            {
                m_EnableCalled = false;
                var h = Engine.Hooks(GetType());
                if (h.OnDisable != null) Engine.SafeInvoke(this, h.OnDisable, null);
            }
            Engine.StopCoroutinesOf(this);
        }

        internal void DestroyNow()
        {
            if (m_Destroyed) return;
            var h = Engine.Hooks(GetType());
            if (m_EnableCalled)
            {
                m_EnableCalled = false;
                if (h.OnDisable != null) Engine.SafeInvoke(this, h.OnDisable, null);
            }
            if (m_Awoken && h.OnDestroy != null) Engine.SafeInvoke(this, h.OnDestroy, null);
            m_Destroyed = true;
            Engine.StopCoroutinesOf(this);
            Engine.CancelInvokesOf(this, null);
            m_GameObject?.m_Components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Destroyed || (object)m_GameObject == null || !m_Awoken || !m_GameObject.activeInHierarchy) return;
                var h = Engine.Hooks(GetType());
                if (value && !m_EnableCalled)
                {
                    m_EnableCalled = true;
                    if (h.OnEnable != null) Engine.SafeInvoke(this, h.OnEnable, null);
                }
                else if (!value && m_EnableCalled)
                {
                    m_EnableCalled = false;
                    if (h.OnDisable != null) Engine.SafeInvoke(this, h.OnDisable, null);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy;

        internal override bool IsEnabledSelf => m_Enabled;
    }
}
