/*
 * Keeps the seat objects of the fishing scene in step with the users held in UserData.UserMap.
 * RefreshUserPitModel hides every seat object in Scene.GetOne().userInfo, then shows and fills the
 * Pao component for each seated user, and Start only runs that refresh. CollectAll resets static
 * scene state such as bullets, fish, score panels and auto fire. ExitRoundGame runs CollectAll,
 * removes every key it found in UserMap through UserData.Remove, and refreshes the seats from what
 * remains. The remaining methods read per-user flags from Pao or User.
 */
using Demo.Buyu.Model;
using Demo.Buyu.View;
using Demo.Common.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Buyu.Controller
{
	class Director
	{
		public static void Start ()
		{
			RefreshUserPitModel ();
		}
        //从model内容返回关键信息
        public static GameObject GotUserPit(uint userid)
        {
            // Returns null when no scene exists or when no user in UserMap has this id. Otherwise
            // it returns the seat object indexed by that user's Pit. The lookup scans the map
            // values instead of looking up a key.
            Scene scene = Scene.GetOne();
            if (scene == null)
            {
                return null;
            }

            foreach (User user in UserData.UserMap.Values)
            {
                if (user.Id == userid)
                {
                 
                    return scene.userInfo[user.Pit];
                }
            }
            return null;
        }



        public static bool IsEnergyCannon(uint userId)
        {
            return Pao.GetUserPao(userId).EnergyCannon;
        }

        public static bool IsBigLockCannon(uint userId)
        {
            return User.GetInstance(userId,false).isBigLocked;
        }

        public static bool IsBigLockCannon2(uint userId)
        {
            return User.GetInstance(userId,false).isBigLocked2;
        }
		
		public static void RefreshUserPitModel()
        {
            // Expects a scene to exist, since scene is used without a null check; GotUserPit is
            // the method that handles a missing scene.
            Scene scene = Scene.GetOne();
            // Hiding every seat first means that seats whose users are gone stay hidden. Only the
            // seated users are switched back on below.
            foreach (var userInfoP in scene.userInfo)
            {
                userInfoP.SetActive(false);
            }

            foreach (User user in UserData.UserMap.Values)
            {
                // Id 0 or SeatId -1 marks an entry without a seat, so that user gets no seat
                // object.
                if (user.Id == 0 || user.SeatId == -1)
                {
                    continue;
                }
				// For the local role, seat object 0 is shown as well as the object at the user's
				// own Pit index.
				if (User.Role != null && user.Id == User.Role.Id)
                {
                    scene.userInfo[0].SetActive(true);
                }
                
                scene.userInfo[user.Pit].SetActive(true);
                Pao pao = scene.userInfo[user.Pit].GetComponent<Pao>();
                // A seat without a Pao component is only shown, not filled.
                if(pao == null)
                    continue;;
                pao.SetOwner(user);
                pao.UpdateScore(user.BaseInfo.GetShowGold());
                pao.UpdateBulletTypeScore(user.CurrBulletType);
                pao.SetCannonId(user.CurrCannonId)
                .ChangePaoSprite(0);
				
                //如果在模块化中作为大家来抢或者对抗的模式
                if (Demo.Common.Model.Game.GetOne().isPlayingDaJiangType() || Demo.Common.Model.Game.GetOne().isPlayingDuiKangType())
                {
                    // In the dajiang or duikang modes, other players' cannons show LastBulletNum
                    // in the diamond slot and skip title and avatar. The local player falls
                    // through to the full setup below.
                    if (user.Id != Demo.Common.Model.UserInfo.Role.Id)
                    {
                        pao.UpdateDiamond(user.LastBulletNum);
                        continue;
                    }
                }

                pao.SetUserTitle();
                pao.SetUserAvatar();
                pao.UpdateDiamond(user.Diamond);
            }
        }
		public static void CollectAll()
        {
            ScorePanel.ClearAll();
            Pao.InitAll();
            Bullet.ClearAll();
            Pao.ClearUserPao();
            FishBase.ClearAll();
            MousePos.SetAutoFire(false);
            MousePos.SetLockAutoFire(false);
            GoldAnimation.Clear();
            JinbiFrame.Clear();
			Demo.Common.View.BossDead.ClearAll();
            BossLaiXi.Clear();
        }
		
        public static void ExitRoundGame() {
            Director.CollectAll();
            // The keys are copied first so that UserData.Remove can change UserMap while this loop
            // runs; changing a dictionary while enumerating its Keys would throw.
            List<uint> q1 = new List<uint>();
            foreach (uint uid in UserData.UserMap.Keys) {
                q1.Add(uid);
            }
            foreach (uint uid in q1) {
                UserData.Remove(uid);
            }
            Director.RefreshUserPitModel();
        }
	}
}
