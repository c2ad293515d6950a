using UnityEngine;
using Demo.Common.View;

/// <summary>
/// On a reward icon: shows the item's description as a tip while the pointer is over it.
/// </summary>
public class ItemHover : MonoBehaviour
{
    string desc = string.Empty;
    TipsWidget tips;

    public void SetDesc(string text)
    {
        desc = text ?? string.Empty;
    }

    void OnHover(bool isOver)
    {
        if (isOver && desc != string.Empty)
        {
            tips = TipsWidget.Show(transform.position, desc, TipsWidget.speed.normal, true);
            tips.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            tips.GetComponent<UIPanel>().sortingOrder = 400;
        }
        else if (tips != null)
        {
            tips.OnCancel(null);
            tips = null;
        }
    }

    void OnDisable()
    {
        if (tips != null)
        {
            tips.OnCancel(null);
            tips = null;
        }
    }
}
