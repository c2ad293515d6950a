using System.Collections;
using UnityEngine;

namespace Demo.NiuZai.View
{
	/// <summary>
	/// "Game start" banner shown at the start of a round; it hides itself after one second.
	/// </summary>
	public class BeginAnimatePanel : MonoBehaviour
	{
		public GameObject beginSprite;

		public void BeginAnimate()
		{
			gameObject.SetActive(true);
			beginSprite.SetActive(true);
			StartCoroutine(lateHide());
		}

		private IEnumerator lateHide()
		{
			yield return new WaitForSeconds(1f);
			beginSprite.SetActive(false);
			gameObject.SetActive(false);
		}
	}
}
