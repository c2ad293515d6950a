/*
 * Drives the auto-fire toggle button. A click flips the shared MousePos auto-fire flag when
 * window_YueKa.GetYueKaStatus() is true, and otherwise shows window_YueKa. Update polls that flag
 * and swaps the button sprite only when it changes.
 */
using UnityEngine;

namespace Demo.Common.View
{
  public class AutoFirePanel : MonoBehaviour 
  {
    public GameObject buttonAutoFire;
    public UILabel label;
    public bool isAuto = false; 

    void Start()
    {
      // Assigned with =, so it replaces any click handler already on the button; auto-fire is
      // reset to off each time the panel starts.
      UIEventListener.Get(buttonAutoFire).onClick = ToggleAutoFire;

      Buyu.View.MousePos.autoFire = false;
      Buyu.View.MousePos.SetAutoFire(false);
    }

    private static UIEventListener.VoidDelegate ld;
    public static void ToggleAutoFire(GameObject go)
    {
      if (Buyu.View.NewbieGuide.newbieTips())
      {
        return;
      }
      if(window_YueKa.GetYueKaStatus())
      {
        Buyu.View.MousePos.SetAutoFire(!Buyu.View.MousePos.autoFire);
      }
      else
      {
        window_YueKa.Show(null, -1);
      }
      Buyu.View.Pao.GetRolePao().HidePaoMenu();

      UserCommitBtn.CommitCheckBtn(CommitButtonType.AutoFireBtn,1);
    }

    void Update()
    {
      if(isAuto != Buyu.View.MousePos.autoFire)
      {
        isAuto = Buyu.View.MousePos.autoFire;
        if(isAuto)
        {
          buttonAutoFire.GetComponent<UISprite>().spriteName = "anniu-shoudong";
        } 
        else 
        {
          buttonAutoFire.GetComponent<UISprite>().spriteName = "anniu-zidong";
        }
        
      }
    }

  }
}
