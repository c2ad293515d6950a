using System.Collections;
using UnityEngine;

namespace Demo.NiuZai.View
{
	/// <summary>
	/// The two fighters: "to battle" after the deal (betting is open), "fight" when the cards are
	/// turned over. Each banner hides itself after 1.5 seconds.
	/// </summary>
	public class ChuZhanAnimatePanel : MonoBehaviour
	{
		public GameObject chuZhanSprite;
		public GameObject kaiZhanSprite;

		/// To battle
		public void ChuZhan()
		{
			show(chuZhanSprite, kaiZhanSprite);
		}

		/// Fight
		public void KaiZhan()
		{
			show(kaiZhanSprite, chuZhanSprite);
		}

		private void show(GameObject on, GameObject off)
		{
			StopAllCoroutines();
			gameObject.SetActive(true);
			off.SetActive(false);
			on.SetActive(true);
			StartCoroutine(lateHide(on));
		}

		private IEnumerator lateHide(GameObject go)
		{
			yield return new WaitForSeconds(1.5f);
			go.SetActive(false);
		}
	}
}
