/*
 * Shows the total count of five item ids and a button that shows or hides the dantous objects.
 * Start stores this component in a static field so that GetOne and Hide work from other code, and
 * it hides every entry and the first-time effect. Update refreshes the count every 50 frames.
 */
using UnityEngine;

namespace Demo.Common.View
{
  public class DanTouPanel : MonoBehaviour
  {
    public GameObject buttonToggle;
    public UILabel totalNum;
    public GameObject fxFirstTime;
    public GameObject[] dantous;

    private bool isShow = false;

    void Start()
    {
      dantouPanel = gameObject.GetComponent<DanTouPanel>();
      UIEventListener.Get(buttonToggle).onClick = onClick;

      foreach(GameObject dantou in dantous)
      {
        if(dantou)
          dantou.SetActive(false);
      }
      if(fxFirstTime)
      {
        fxFirstTime.SetActive(false);
      }
    }

    int mFrame = 0;
    /// <summary>
    /// Starts at -1 so that the first refresh writes the label even when the total is 0.
    /// </summary>
    private int lastDanTouTotalNum = -1;
    void Update()
    {
      // Post-increment runs the check on the 1st, 51st, 101st Update and so on.
      if(mFrame++ % 50 == 0)
      {
        int danTouTotalNum = Model.UserItems.GetCountById(99) +
          Model.UserItems.GetCountById(100) +
          Model.UserItems.GetCountById(101) +
          Model.UserItems.GetCountById(102) +
          Model.UserItems.GetCountById(94);
        if(lastDanTouTotalNum != danTouTotalNum)
        {
          lastDanTouTotalNum = danTouTotalNum;
          totalNum.text = danTouTotalNum.ToString();
        }
      }
    }

    private static DanTouPanel dantouPanel = null;

    void onClick(GameObject go)
    {
      Buyu.View.GameTipsPanel.Show(10, 0);
      if(fxFirstTime)
      {
        fxFirstTime.SetActive(false);
      }
      ToggleShow();
    }

    public void ShowFirstTimeFx()
    {
      if(fxFirstTime)
      {
        fxFirstTime.SetActive(true);
      }
    }

    void ToggleShow()
    {
      isShow = !isShow; 
      foreach(GameObject dantou in dantous)
      {
        if(dantou)
          dantou.SetActive(isShow);
      }
    }

    public static DanTouPanel GetOne()
    {
      if (dantouPanel != null)
      {
        return dantouPanel.GetComponent<DanTouPanel>();
      }
      return null;
    }

    public static void Hide()
    {
      if (GetOne() != null)
      {
        // Setting isShow to true before toggling always ends hidden, whatever the current state.
        GetOne().isShow = true;
        GetOne().ToggleShow();
      }
    }
  }
}
