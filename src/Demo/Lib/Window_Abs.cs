using UnityEngine;

namespace Demo.Lib
{
    /// <summary>
    /// Common base of the hall windows that are built from a prefab and keep a static instance
    /// (Window_Mall, Window_Chat, Window_FriendAndChat). They use only what MonoBehaviour gives.
    /// </summary>
    public abstract class Window_Abs : MonoBehaviour
    {
    }
}
