/*
 * Sets this object's label text and makes a click on it open the mall window with argument 2;
 * GetOne returns the object.
 */
using UnityEngine;

public class MallButton : MonoBehaviour{

    public static GameObject instance = null;
    
	// Use this for initialization
	void Start () {

        UIEventListener.Get(gameObject).onClick = goTo;
        instance = gameObject;
        gameObject.transform.Find("Label").GetComponent<UILabel>().text = "金  币";
	}

    public static GameObject GetOne()
    {
        return MallButton.instance;
    }

    void goTo(GameObject button)
    {
        // Clicks are ignored while the newbie guide state is active.
        if (Demo.Buyu.View.NewbieGuide.GetNewbieState())
        {
            return;
        }

        Demo.Common.View.Window_Mall.AutoShow(2);
    } 
}
