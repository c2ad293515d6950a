/*
 * Groups these fish by an owner pit so that one user's fish can be cleared together. During _init,
 * Xuanzhuan mirrors fishPathId according to the screen flips and turns the "Fish" child to match.
 * It also derives ownerPit from the mirrored id and appends this fish's id to the static
 * JiXieYuMap list for that pit. ClearByUser later walks that list. fishType 452 selects the bigger
 * variant and any other value selects the normal one.
 */
using UnityEngine ;
using Demo.Lib ;
using System.Collections.Generic ;

namespace Demo.Buyu.View
{
	public class JixieXiao : FishBase
	{
		public GameObject jinbi;
		/// <summary>
		/// Shared by every instance and keyed by ownerPit. Ids are appended in Xuanzhuan, so
		/// ClearByUser checks fishMap before using one.
		/// </summary>
		public static  Dictionary<int , List<int>> JiXieYuMap = new Dictionary<int, List<int>>() ;
		/// <summary>
		/// Stays 0 when the mirrored path id falls outside 451–462.
		/// </summary>
		private int ownerPit ;

		//小机械鱼背景
		public Material materialAttacked_bigger ;
		public Material materialNormal_bigger ;
		public Material materialAttacked_normal ;
		public Material materialNormal_normal ;

		public static void ClearByUser(uint userId)
		{
			// Each recorded id for the user's pit is skipped if it is no longer in fishMap.
			// Disapear is called only when that fish's ownerPit still equals the pit.
			int pit = Demo.Buyu.Model.User.GetInstance(userId ).Pit ;
		
			if(JiXieYuMap.ContainsKey(pit))
			{
				foreach(int _target in JiXieYuMap[pit])
				{
					if(FishBase.fishMap.ContainsKey(_target))
					{
						FishBase fb = FishBase.GetOne(_target) ;
						if((fb as JixieXiao).ownerPit == pit )
						{
							fb.Disapear() ;
						}
					}
				}
			}
		}

		protected override void _init()
		{
			fishWidth = 90;
			fishHeight = 90;

			// Xuanzhuan runs first, while fishPathId is set and before the size variant is chosen.
			Xuanzhuan() ;

			// After ChangeNormal, fishType is rewritten to 451 whatever value it held before.
			if(fishType == 452)
				ChangeBigger() ;
			else
				ChangeNormal() ;
		}

		/*
		 * 小机械鱼旋转
		 */
		private void Xuanzhuan()
		{
			Transform transform = this.transform.Find("Fish") ;
			int _fishPathId = fishPathId ;

			
			// Every test reads the untouched fishPathId, so at most one swap applies. 451–453
			// trade with 454–456, and 457–459 trade with 460–462; for example, 452 becomes 455.
			if(PositionUtil.GetTransformY())
			{
				//交换
				if(fishPathId     == 451) _fishPathId = 454 ;
				if(fishPathId    == 452) _fishPathId = 455 ;
				if(fishPathId    == 453) _fishPathId = 456 ;
				if(fishPathId     == 454) _fishPathId =451 ;
				if(fishPathId    == 455) _fishPathId =452 ;
				if(fishPathId    == 456) _fishPathId =453 ;
				if(fishPathId    == 457) _fishPathId =460 ;
				if(fishPathId    == 458) _fishPathId =461 ;
				if(fishPathId    == 459) _fishPathId =462 ;
				if(fishPathId    == 460) _fishPathId =457 ;
				if(fishPathId    == 461) _fishPathId =458 ;
				if(fishPathId    == 462) _fishPathId =459 ;
			}
			
			if(PositionUtil.GetTransformX())
			{
				// Applied after the Y swap. 451–453 pair with 460–462, and 454–456 pair with
				// 457–459; for example, 452 with both flips becomes 455 and then 458. Other ids
				// pass through unchanged.
				switch(_fishPathId)
				{
				case 451: _fishPathId = 460 ; break ;
				case 452: _fishPathId = 461 ; break ;
				case 453: _fishPathId = 462 ; break ;
				case 454: _fishPathId = 457 ; break ;
				case 455: _fishPathId = 458 ; break ;
				case 456: _fishPathId = 459 ; break ;
				case 457: _fishPathId = 454 ; break ;
				case 458: _fishPathId = 455 ; break ;
				case 459: _fishPathId = 456 ; break ;
				case 460: _fishPathId = 451 ; break ;
				case 461: _fishPathId = 452 ; break ;
				case 462: _fishPathId = 453 ; break ;
				}
			}
			
			// Each mirrored pair shares one yaw: 451/462 give 45°, 452/461 give 0°, 453/460 give
			// -45°, 454/459 give 135°, 455/458 give 180° and 456/457 give 225°.
			if(_fishPathId == 451 || _fishPathId == 462 )
			{
				transform.localEulerAngles = new Vector3(0.0f , 45.0f , 0.0f) ;
			}
			else if(_fishPathId == 452 || _fishPathId == 461 )
			{
				transform.localEulerAngles = new Vector3(0.0f , 90.0f - 90.0f, 0.0f) ;
			}
			else if(_fishPathId == 453 || _fishPathId == 460 )
			{
				transform.localEulerAngles = new Vector3(0.0f , -45.0f , 0.0f) ;
			}
			else if(_fishPathId == 454 || _fishPathId == 459 )
			{
				transform.localEulerAngles = new Vector3(0.0f , 90.0f + 45.0f, 0.0f) ;
			}
			else if(_fishPathId == 455 || _fishPathId == 458 )
			{
				transform.localEulerAngles = new Vector3(0.0f , 90.0f + 90.0f, 0.0f) ;
			}
			else if(_fishPathId == 456 || _fishPathId == 457 )
			{
				transform.localEulerAngles = new Vector3(0.0f , 90.0f + 90.0f + 45.0f, 0.0f) ;
			}

			// Groups of three decide the pit: 451–453 give 0, 454–456 give 1, 457–459 give 2 and
			// 460–462 give 3.
			if(_fishPathId == 451 || _fishPathId == 452 || _fishPathId == 453 )
			{
				ownerPit = 0 ;
			}
			
			
			if(_fishPathId == 454 || _fishPathId == 455 || _fishPathId == 456 )
			{
				ownerPit = 1 ;
			}
			
			if(_fishPathId == 457 || _fishPathId == 458 || _fishPathId == 459 )
			{
				ownerPit = 2 ;
			}
			
			if(_fishPathId == 460 || _fishPathId == 461 || _fishPathId == 462 )
			{
				ownerPit = 3 ;
			}

			// The list for a pit is created on first use, then this fish's id is appended on every
			// _init.
			if(!JiXieYuMap.ContainsKey(ownerPit))
			{
				JiXieYuMap[ownerPit] = new List<int>() ;
			}
			JiXieYuMap[ownerPit].Add(id);
		}

		/*
		 * 变大
		 */
		public void ChangeBigger()
		{
			// Slot 0 is replaced only when the arrays are non-empty. recoverNormal runs after the
			// swap, then "Fish" is scaled to 12 and fishType becomes 452.
			jinbi.SetActive(true) ;

			if(materialNormals.Length > 0)
			{
				materialNormals[0] = materialNormal_bigger ;
			}

			if(materialAttackeds.Length > 0)
			{
				materialAttackeds[0] = materialAttacked_bigger ;
			}

			recoverNormal() ;

			this.transform.Find("Fish").localScale = new Vector3(12.0f , 12.0f , 12.0f) ;
			this.fishType = 452 ;
		}

		/*
		 * 变小
		 */
		public void ChangeNormal()
		{
			// The mirror of ChangeBigger: hides jinbi, puts the normal materials into slot 0,
			// scales "Fish" to 8 and sets fishType 451.
			jinbi.SetActive(false) ;
			if(materialNormals.Length > 0)
			{
				materialNormals[0] = materialNormal_normal ;
			}
			
			if(materialAttackeds.Length > 0)
			{
				materialAttackeds[0] = materialAttacked_normal ;
			}

			recoverNormal() ;

			this.transform.Find("Fish").localScale = new Vector3(8.0f , 8.0f , 8.0f) ;
			this.fishType = 451 ;
		}
	}
}
