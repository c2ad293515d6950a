// Stand-in for the Unity engine: Component and Behaviour. Component also carries the life-cycle
// state the frame loop (Engine) uses: Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy
// are found by name (any access level) and called as the engine does.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_EnableCalled, m_Started;

        /// <summary>
        /// Unity components are made only by AddComponent or by instantiating, so they always
        /// belong to a GameObject; here a component takes whatever GameObject.s_Constructing holds
        /// when it is built, and if that is null its transform is null and its GetComponent calls
        /// throw a NullReferenceException.
        /// </summary>
        public Component() { m_GameObject = GameObject.s_Constructing; }

        public GameObject gameObject => m_GameObject;
        public Transform transform => (object)m_GameObject == null ? null : m_GameObject.transform;

        public override string name
        {
            get => (object)m_GameObject == null ? m_Name : m_GameObject.name;
            set { if ((object)m_GameObject != null) m_GameObject.name = value; else m_Name = value; }
        }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();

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

        internal override bool IsEnabledSelf => m_Enabled;
    }
}
