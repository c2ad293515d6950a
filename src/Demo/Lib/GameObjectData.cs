using UnityEngine;

namespace Demo.Lib
{
    /// <summary>
    /// A value kept on a GameObject (for example the id behind a list button), read back in the
    /// object's click handler.
    /// </summary>
    public class GameObjectData : MonoBehaviour
    {
        public object Data;

        /// <summary>
        /// The GameObjectData on go, added when it has none.
        /// </summary>
        public static GameObjectData Get(GameObject go)
        {
            GameObjectData data = go.GetComponent<GameObjectData>();
            if (data == null)
            {
                data = go.AddComponent<GameObjectData>();
            }
            return data;
        }

        public void SetValue(object value)
        {
            Data = value;
        }

        public object GetValue()
        {
            return Data;
        }
    }
}
