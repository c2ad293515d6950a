using UnityEngine;

/// <summary>
/// Very simple example script that changes the UIPopupList's language at runtime.
/// In your production code you can connect to and use the UIPopupList.current.value for your own purposes instead.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    static EventDelegate.Callback ss;

    /// <summary>
    /// The list is filled in Awake, before Start attaches the onChange handler. Setting the value
    /// here therefore does not write back into Localization.
    /// </summary>
    void Awake()
    {
        mList = GetComponent<UIPopupList>();
        Refresh();
    }

    void Start()
    {
        EventDelegate.Add(mList.onChange, delegate()
        {
            // UIPopupList.current is only valid inside the change callback.
            Localization.language = UIPopupList.current.value;
        });
    }

    public void Refresh()
    {
        // Does nothing when no languages are known. Otherwise the items are replaced rather than
        // merged, and the selection follows the current language.
        if (mList != null && Localization.knownLanguages != null)
        {
            mList.items.Clear();
            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i) mList.items.Add(Localization.knownLanguages[i]);
            mList.value = Localization.language;
        }
    }
}
