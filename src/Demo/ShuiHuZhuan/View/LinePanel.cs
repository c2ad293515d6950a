/*
 * Switches individual line objects in lines on or off by index.
 */
using UnityEngine;

namespace Demo.ShuiHuZhuan.View {
    public class LinePanel : MonoBehaviour {

		int lastIndex = 0;

		public GameObject[] lines;

		public void TurnOnLight(int index) {
			lines[index].SetActive(true);
		}
			
		public void TurnOffLight(int index) {
			lines[index].SetActive(false);
		}

		public void TurnOffAllLight() {
			// Clears only indexes 0 to 8, so lines needs at least nine entries.
			for (int i = 0; i < 9; i++) {
				lines[i].SetActive(false);
			}
		}
    }
}
