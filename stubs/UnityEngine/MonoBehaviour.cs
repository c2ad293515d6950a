// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke). The frame loop (Engine)
// resumes the coroutines and calls the invokes. Coroutines stop when the object is destroyed or
// deactivated; invokes when the script is destroyed or they are cancelled.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => StartRoutine(routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMessageMethod(GetType(), methodName, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug_LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            IEnumerator e;
            try { e = (IEnumerator)m.Invoke(this, args); }
            catch (System.Reflection.TargetInvocationException x) { Engine.LogException(x.InnerException ?? x); return null; }
            return StartRoutine(e, methodName);
        }

        Coroutine StartRoutine(IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                // The message shows the coroutine's method name (empty quotes for an IEnumerator
                // start), where Unity shows the game object's name.
                Debug_LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, name);
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.coroutines.ToArray())
                if (c.owner == this && c.methodName == methodName) Engine.StopCoroutine(c);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) Engine.StopCoroutine(routine);
        }

        public void StopAllCoroutines() => Engine.StopCoroutinesOf(this);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Engine.CancelInvokesOf(this, methodName);
    }
}
