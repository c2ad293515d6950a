/*
 * Shows a result either as a static sprite or as a one-shot frame animation, with an optional
 * border and a sweeping light. SetShowData must run first: it sets the static sprite and stores
 * the index that PlayAnimate and EndAnimate read. PlayAnimate adds a new PlaySequenceFrame each
 * call, and EndAnimate destroys one and restores the sprite's size and rotation.
 */
namespace Demo.ShuiHuZhuan.View
{
	using System.Collections;
	using Demo.Common.View;
	using UnityEngine;

	public class ResultPanel : MonoBehaviour
	{
		/// <summary>
		/// 最终图片
		/// </summary>
		public UISprite resultAnimate;

		/// <summary>
		/// 静态图片
		/// </summary>
		public GameObject result;

		/// <summary>
		/// 外框
		/// </summary>
		public GameObject border;

		/// <summary>
		///   光点
		/// </summary>
		public GameObject guang;

		/// <summary>
		///   展示的数据
		/// </summary>
		public int showData;

		/// <summary>
		/// 设置展示的数据
		/// </summary>
		/// <param name="spriteIndex">Sprite index.</param>
		public void SetShowData(int spriteIndex)
		{
			// For example, index 2 selects the sprite "result_2".
			result.GetComponent<UISprite>().spriteName = "result_" + spriteIndex;
			showData = spriteIndex;
		}

		/// <summary>
		/// 展示
		/// </summary>
		public void Show(bool isMali = false)
		{
			this.gameObject.SetActive(true);
			// The border is hidden when isMali is true.
			border.SetActive(!isMali);
			result.SetActive(true);
			this.resultAnimate.gameObject.SetActive (false);
			showGuang ();
		}

		/// <summary>
		/// 隐藏
		/// </summary>
		public void Hide()
		{
			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// 展示光
		/// </summary>
		private void showGuang()
		{
			// The light starts at local x -180 and moves linearly to x 180 over 0.3 seconds.
			guang.transform.localPosition = new Vector3 (-180, 0, 0);
			Hashtable hash = new Hashtable ();
			hash.Add ("isLocal", true);
			hash.Add ("x", 180);
			hash.Add ("time", 0.3f);
			hash.Add ("easetype", iTween.EaseType.linear);
			iTween.MoveTo (guang, hash);
		}

		/// <summary>
		/// 展示动画
		/// </summary>
		public void PlayAnimate(bool isMali = false)
		{
			// Indices 3, 4 and 5 are resized to 130x176 and turned -90 degrees about z. EndAnimate
			// puts them back to 176x130 and zero rotation.
			if (this.showData == 3 || this.showData == 4 || this.showData == 5) 
			{
				resultAnimate.width = 130;
				resultAnimate.height = 176;
				this.resultAnimate.transform.localEulerAngles = new Vector3 (0, 0, -90);
			}
			this.gameObject.SetActive(true);
			result.SetActive(false);
			border.SetActive(!isMali);
			this.resultAnimate.gameObject.SetActive (true);
			PlaySequenceFrame playAnimate = this.resultAnimate.gameObject.AddComponent<PlaySequenceFrame>();
			playAnimate.spritePao = this.resultAnimate;
			playAnimate.maxFrame = 19;
			playAnimate.framePerSec = 6;
			playAnimate.playType = PlayType.Once;
			// The prefix is "result_3_" for index 3. The animation has 19 frames at 6 per second
			// and plays once.
			playAnimate.spriteNamePrefix = "result_" + this.showData + "_";
			playAnimate.Play();
		}

		/// <summary>
		/// 隐藏动画节点
		/// </summary>
		public void EndAnimate()
		{
			if (this.showData == 3 || this.showData == 4 || this.showData == 5) 
			{
				resultAnimate.width = 176;
				resultAnimate.height = 130;
				this.resultAnimate.transform.localEulerAngles = Vector3.zero;
			}
			result.SetActive(false);
			border.SetActive(false);
			this.resultAnimate.gameObject.SetActive(false);
			PlaySequenceFrame playAnimate = this.resultAnimate.gameObject.GetComponent<PlaySequenceFrame>();
			// Removes the player so that the next PlayAnimate does not stack on an old one.
			GameObject.Destroy(playAnimate);
		}
	}
}
