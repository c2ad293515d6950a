/*
 * Pops up a reward panel with the gold amount at a fixed spot on the 2D UI camera and plays the
 * LuoJinbi effect at the player's cannon upgrade position. Each panel destroys itself three
 * seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class UnlockPaoRewardPanel : MonoBehaviour {
    public UILabel labelRewardNum;

    void Start() {
        StartCoroutine(lateDestroy());
	}

    IEnumerator lateDestroy() {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }

    static public void Show(long  jinbiNum = 0) {
        GameObject go = Demo.Lib.ResManager.getOne().Load(Demo.Lib.ResKey.Common_Window_PaoUnlockRewardPanel) as GameObject;
        GameObject insGo = GameObject.Instantiate(go) as GameObject;
        insGo.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera").transform;
        insGo.transform.localPosition = new Vector3(420, -272);
        insGo.transform.localEulerAngles = Vector3.zero;
        insGo.transform.localScale = Vector3.one;
        insGo.GetComponent<UnlockPaoRewardPanel>().labelRewardNum.text = jinbiNum + "";

        int effectNum = 0;
        // Larger rewards get more effect units: above 5000 gives 120, above 2000 gives 100, above
        // 1000 gives 80, otherwise 50; e.g. exactly 2000 gives 80.
        if (jinbiNum > 5000) {
            effectNum = 120;
        } else if (jinbiNum > 2000) {
            effectNum = 100;
        } else if (jinbiNum > 1000) {
            effectNum = 80;
        } else {
            effectNum = 50;
        }
        LuoJinbi.Show(effectNum, Demo.Buyu.View.Pao.GetRolePao().GetPaoUpPos());
    }
}
