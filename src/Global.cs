using UnityEngine;

/// <summary>
/// Scene lookups shared by the windows.
/// </summary>
public class Global
{
    /// <summary>
    /// The child of parent named name, at any depth (first match, depth first), or the child at
    /// the path name ("a/b").
    /// </summary>
    public static GameObject FindChild(Transform parent, string name)
    {
        if (parent == null)
        {
            return null;
        }
        Transform found = FindDeep(parent, name);
        if (found == null)
        {
            found = parent.Find(name);
        }
        return found != null ? found.gameObject : null;
    }

    /// <summary>
    /// The T on the child FindChild finds.
    /// </summary>
    public static T FindChild<T>(Transform parent, string name) where T : Component
    {
        GameObject go = FindChild(parent, name);
        return go != null ? go.GetComponent<T>() : null;
    }

    private static Transform FindDeep(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform found = FindDeep(parent.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
