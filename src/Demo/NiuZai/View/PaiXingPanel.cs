/*
 * Hides its own panel when the exit button is clicked; NiuZaiController.showPaiXingPanel shows it
 * again.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.NiuZai.View
{
	public class PaiXingPanel : MonoBehaviour
	{
		public GameObject buttonExit;
		
		// Use this for initialization
		void Start () 
		{
			UIEventListener.Get (buttonExit).onClick = onClose;
		}
		
		private void onClose(GameObject go) {
			this.gameObject.SetActive (false);
		}
	}
}
