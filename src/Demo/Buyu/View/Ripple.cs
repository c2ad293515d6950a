/*
 * Animates a sprite by renaming it to a frame number that advances five times a second and wraps
 * after 32 frames.
 */
using UnityEngine;

namespace Demo.Buyu.View {
public class Ripple : MonoBehaviour {

	float time = 0;
	private int MaxFrame = 32;

	//帧数
	private int framePerSec = 5;

	void Update(){
		time += Time.deltaTime;
		int n = (int)(time * framePerSec);
		n = (n + 1 )% MaxFrame;
		gameObject.GetComponent<UISprite>().spriteName = n.ToString();
	}

}
}
