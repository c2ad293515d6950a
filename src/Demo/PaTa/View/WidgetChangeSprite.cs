/*
 * Cycles a set of sprites by crossfading their alpha. Start activates all of them at alpha 0
 * except the first, and a self-rescheduling queued task then fades the current sprite out and the
 * next one in every interval.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.PaTa.View
{
	public class WidgetChangeSprite:MonoBehaviour
	{

		public float interval = 10f;

		public GameObject[] spriteArray;
		int num;

		int index = 0;

		// Use this for initialization
		void Start () {
			// Needs at least one sprite, because element 0 is read and num is used as the modulus.
			num = spriteArray.Length;

			for (int i=0; i<spriteArray.Length; i++) {
				spriteArray[i].SetActive(true);
				spriteArray[i].GetComponent<UISprite>().alpha = 0;
			}

			spriteArray [0].GetComponent<UISprite> ().alpha = 1;
			ScheduleNextSwitch ();
		}

		void ScheduleNextSwitch()
		{
			GlobalTaskQueue.AddTask (()=>{
				TweenUtil.TweenAlpha(spriteArray[index],1,0,1,0,UITweener.Style.Once,UITweener.Method.Linear);
				// The index wraps around: with 3 sprites it runs 0, 1, 2, 0.
				index = (index+1)%num;
				TweenUtil.TweenAlpha(spriteArray[index],0,1,1,1,UITweener.Style.Once,UITweener.Method.Linear);
				
				ScheduleNextSwitch();
			},interval);
		}
	}
}
