// Stand-in for the NGUI UI toolkit's UIInput: a text input field. The start program's console types
// into it by setting value.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    bool mSelected;

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; }
    }

    /// <summary>Whether the field has the keyboard focus.</summary>
    public bool isSelected
    {
        get { return mSelected; }
        set { mSelected = value; }
    }
}
