/*
 * Draws and aims the player's cannon. Update turns RotationHudu toward the locked fish when one
 * exists and draws the lock line; the value is multiplied by 180/PI to give the barrel's z
 * rotation in degrees. While isFiring is set, Update also steps through five flame and barrel-size
 * frames. SendFireCMD, called from MousePos, turns a target point into an angle via getHuduByPos
 * and creates a bullet unless too many exist or no game is running. The sprite-name methods derive
 * names from vipPaoMap keyed by the role's viplv, and ChangeHuoSprite and ChangePaoSprite apply
 * them.
 */
using UnityEngine;
using System.Collections;
using Demo.PaTa.Model;
using Demo.Common.Model;
using System.Collections.Generic;
using Demo.PaTa.View;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Common.View;
using System;

namespace Demo.PaTa.View
{
    public class Pao : MonoBehaviour
    {
        public static Dictionary<uint, Pao> UserPaoMap = new Dictionary<uint, Pao>();
 
        public UISprite spritePaotai;

        private const int maxBulletCount = 20;

        public UILabel labelCurrGold;
        public UILabel labelCurrZuan;
        public UISprite huo;


        public GameObject lockPaopao;
        public GameObject lockGuang;

        public int PitX;
        public int PitY;

        private bool isFiring;
        private float time = 0f;
        private int huoFramePerSec = 25;
        private int spriteNum = 2;
        private int spriteHuoNum = 5;

        [HideInInspector]
        public float RotationHudu = 1.57f;
        private float rz = 90;

        public static Pao Instance = null;

        public GameObject pao;
        public UISprite paoSprite;

        /// <summary>
        /// One frame of the barrel's firing shape: sprite width, height and x offset. paoInfoArray
        /// holds five of these, indexed by the same frame number as the flame sprite.
        /// </summary>
        struct paoXingBianInfo
        {
            public int width;
            public int height;
            public int xPos;
            public float alpha;
            public paoXingBianInfo(int w, int h, int x, int a = 0)
            {
                width = w;
                height = h;
                xPos = x;
                alpha = a;
            }
        }

        private List<paoXingBianInfo> paoInfoArray = new List<paoXingBianInfo>()
        {
            new paoXingBianInfo(270,320,100),
            new paoXingBianInfo(203,280,60),
            new paoXingBianInfo(220,330,70),
            new paoXingBianInfo(237,328,80),
            new paoXingBianInfo(254,324,90)
        };

        /// <summary>
        /// Keys are viplv values 0 to 10; any other viplv makes every lookup below throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, string> vipPaoMap = new Dictionary<int, string>()
        {
            {0,"1_0"},
            {1,"100"},
            {2,"200"},
            {3,"300"},
            {4,"400"},
            {5,"500"},
            {6,"600"},
            {7,"700"},
            {8,"800"},
            {9,"900"},
            {10,"1000"}
        };

        private GameObject scaleGO;
        private int tmpVipLevel;

        private int bulletId = 0;

        private List<Vector3> coinPosList = new List<Vector3>()
        {
            new Vector3(1635, 40, 0),
            new Vector3(1635, 1040, 0),
            new Vector3(50, 1040, 0),
            new Vector3(50, 40, 0)
        };

        void Start()
        {
            // Only the first Pao to run Start becomes Instance; later ones keep their own state
            // but are not reached through it.
            if (!Instance)
            {
                Instance = gameObject.GetComponent<Pao>();
            }
            // 5 shots per second times 5 flame frames gives 25 frames per second, so one flame
            // cycle fits inside one shot interval.
            huoFramePerSec = MousePos.bulletPerSec * spriteHuoNum;
            ChangePaoSprite();
            ChangeHuoSprite();
            RotationHudu = 1.57f;
        }

        // Update is called once per frame
        void Update()
        {

            // Requires User.Role to be set. When the locked fish is missing from fishMap, the lock
            // line is hidden and the barrel keeps its last angle.
            if (User.Role.IsLocked && FishBase.fishMap.ContainsKey(User.Role.lockFishId))
            {
                //炮头锁定跟随鱼

                //计算炮炮绝对位置跟鱼跟踪
                Vector3 posCur = FishBase.GetOne(User.Role.lockFishId).GetFishPos();
                Vector3 posCurr = FishBase.GetOne(User.Role.lockFishId).GetFishPos();



                float xDelt = posCur.x - PitX;
                float yDelt = posCur.y - PitY;
                // Atan alone covers only -90° to 90°, so PI is added for targets left of the pit.
                // Example: a fish 100 left and 100 above gives atan(-1) = -0.785, plus PI gives
                // 2.356 rad, which is 135°.
                RotationHudu = Mathf.Atan(yDelt / xDelt);
                if (xDelt < 0) RotationHudu += Mathf.PI;

                Debug.LogError(" User.Role.lockFishId " + User.Role.lockFishId);
                Debug.LogError(" User.Role.posCurr " + posCurr);

                ShowPaopao(posCurr);
            }
            else
            {
                HidePaopao();
            }

            rz = RotationHudu * 180 / Mathf.PI;
            pao.transform.localEulerAngles = new Vector3(0, 0, rz);

            if (isFiring)
            {


                time += Time.deltaTime;


                huoFramePerSec = MousePos.bulletPerSec * spriteHuoNum;
                // time grows each frame. At 25 frames per second, time 0.05 gives (1+1)%5 = 2. At
                // about 0.16 s the value wraps to 0, which ends the animation and restores the
                // frame-0 size.
                int fireSpriteNum = (int)(time * huoFramePerSec);
                fireSpriteNum = (fireSpriteNum + 1) % spriteHuoNum;

                if (huo != null)
                {
                    ChangeHuoSprite(fireSpriteNum);
                }

                if (fireSpriteNum == 0)
                {
                    isFiring = false;
                    time = 0;
                }

                paoSprite.width = paoInfoArray[fireSpriteNum].width;
                paoSprite.height = paoInfoArray[fireSpriteNum].height;
                paoSprite.transform.localPosition = new Vector3(paoInfoArray[fireSpriteNum].xPos, 0, 0);
            }
        }

        /// <summary>
        /// Scales the gold label to 1.2 over half a second, then iTween calls ScaleToMin by name on
        /// this object with the label as its argument. Renaming ScaleToMin would break that chain.
        /// </summary>
        public void GoldScaleAnimate()
        {
            //缩放当前炮台金币文本动画
            scaleGO = labelCurrGold.gameObject;
            Hashtable args=new Hashtable();
            args.Add("scale", Vector3.one * 1.2f);
            args.Add("time", 0.5f);
            args.Add("easeType", iTween.EaseType.easeInElastic);
            args.Add("oncomplete", "ScaleToMin");
            args.Add("oncompletetarget", this.gameObject);
            args.Add("oncompleteparams", scaleGO);
            iTween.ScaleTo(scaleGO, args);
        }

        public void ScaleToMin(GameObject go)
        {
            Hashtable args = new Hashtable();
            args.Add("scale", Vector3.one);
            args.Add("time", 0.5f);
            args.Add("easeType", iTween.EaseType.easeInElastic);
            iTween.ScaleTo(go, args);
        }

        /// <summary>
        /// Only sets state; Update then rotates the barrel to the given rotation and plays the
        /// flame frames.
        /// </summary>
        public void Fire(float rotation)
        {

            RotationHudu = rotation;
            isFiring = true;
        }

        public void FireSound()
        {
            Common.Model.SoundCommon.PlayPaoBase();
        }

        //磁针到瞬发位置的攻击向量方向
        public float getHuduByPos(Vector3 pos)
        {
            // A zero point keeps the current angle; MousePos sends zero for space and auto fire.
            if (pos.x == 0 && pos.y == 0)
                return RotationHudu;
            float x = pos.x - PitX;
            float y = pos.y - PitY;

            float hudu = Mathf.Atan(y / x);
            if (x < 0) hudu += Mathf.PI;

            // The result is clamped between PositionUtil.Jiaodu2Hudu(5) and Jiaodu2Hudu(175). When
            // x is 0 and y is above the pit, y/x is infinity and atan gives PI/2.
            float downBoder = PositionUtil.Jiaodu2Hudu(175);
            if (hudu > downBoder) hudu = downBoder;

            float upBoder = PositionUtil.Jiaodu2Hudu(5);

            if (hudu < upBoder) hudu = upBoder;

            return hudu;
        }

        //返回是否是真正的开炮
        public bool SendFireCMD(Vector3 pos)
        {
            // Returns false when more than maxBulletCount bullets exist or Director reports no
            // active game. In that case no bullet is made and MousePos plays no sound.
            if (Bullet.bulletMap.Count > maxBulletCount)
            {
                return false;
            }

            if (!Director.Instance.isBuYuing)
            {
                return false;
            }

            float hudu = getHuduByPos(pos);

            //Bullet
            Bullet.Create(bulletId, UserInfo.Role.Id, hudu, System.DateTime.Now.Ticks);
            // bulletId grows by one per created bullet and is passed to Bullet.Create with the
            // role id and the current tick count.
            bulletId++;

            return true;
        }




        /// <summary>
        /// 获取当前子弹动画名
        /// </summary>
        /// <returns>The current bullet name.</returns>
        public string GetCurrentBulletName()
        {
            return vipPaoMap[UserInfo.Role.viplv];
        }

        /// <summary>
        /// 获取当前炮台图片的名字
        /// </summary>
        /// <returns>The current paosprite.</returns>
        public string GetCurrentPaoSprite()
        {
            return vipPaoMap[UserInfo.Role.viplv];
        }

        /// <summary>
        /// 获取当前炮台火焰图片名
        /// </summary>
        /// <returns>The current huosprite.</returns>
        public string GetCurrentHuoSprite()
        {
            return vipPaoMap[UserInfo.Role.viplv];
        }

        /// <summary>
        /// 获取当前炮台底部图片名
        /// </summary>
        /// <returns>当前炮台底部.</returns>
        public string GetCurrentPaoBottomSprite()
        {
            // viplv 0 maps to "bottom_1"; other levels append the map value, so viplv 3 gives
            // "bottom_300".
            if (vipPaoMap[UserInfo.Role.viplv] == "1_0")
            {
                return "bottom_1";
            }
            else
            {
                return "bottom_" + vipPaoMap[UserInfo.Role.viplv];
            }
        }

        /// <summary>
        /// 根据索引号改变炮台火焰图片
        /// </summary>
        /// <param name="spriteIndex">Sprite index.</param>
        public void ChangeHuoSprite(int spriteIndex = 0)
        {
            string spriteName = GetCurrentHuoSprite();
            // Example: viplv 2 and index 3 give "huo_200_3". The flame changes even while
            // isPlayingJuLong is true; only the base sprite is skipped.
            huo.spriteName = "huo_" + spriteName + "_" + spriteIndex;

            if (Common.Model.Game.GetOne().isPlayingJuLong())
                return;

            if (spriteIndex == 0)
            {
                spritePaotai.spriteName = GetCurrentPaoBottomSprite();
            }
        }

        /// <summary>
        /// 根据索引号改变炮台图片
        /// </summary>
        /// <param name="spriteIndex">Sprite index.</param>
        public void ChangePaoSprite(int spriteIndex = 0)
        {
            if (Common.Model.Game.GetOne().isPlayingJuLong())
                return;

            string spriteName = GetCurrentPaoSprite();
            // Example: viplv 2 and index 0 give "200_0", and index 0 also resets the base sprite.
            paoSprite.spriteName = spriteName + "_" + spriteIndex;

            if (spriteIndex == 0)
            {
                spritePaotai.spriteName = GetCurrentPaoBottomSprite();
            }
        }

        public void UpdateScore(long currScore)
        {
            labelCurrGold.text = currScore.ToString();
        }

        public void UpdateDiamond(long currDiamond)
        {
            if (labelCurrZuan != null)
            {
                labelCurrZuan.text = currDiamond.ToString();
            }
        }

        public static void InitAll()
        {
        }



        /// <summary>
        /// 在炮头鱼移动的时候调用
        /// </summary>
        public void ShowPaopao(Vector3 endPos)
        {
            lockPaopao.SetActive(true);
            lockGuang.SetActive(true);

            // Both points are made relative to this object: the barrel's local position, and the
            // target minus this transform's local position.
            Vector3 pos = pao.transform.localPosition;

            endPos -= this.transform.localPosition;
            float xCha = endPos.x - pos.x;
            float yCha = endPos.y - pos.y;
            float fCha = Mathf.Sqrt(xCha * xCha + yCha * yCha);

            // The length is cut down to a multiple of 31. A distance of 100.7 becomes 100, then
            // 100/31 = 3 and 3 × 31 = 93.
            int lineLong = (int)fCha / 31 * 31;

            // The line sprite is centred at the midpoint between barrel and target and rotated by
            // the atan angle in degrees.
            float posX = pos.x + xCha / 2;
            float posY = pos.y + yCha / 2;
            float angle = Mathf.Atan(yCha / xCha) * 180 / Mathf.PI;
            lockPaopao.transform.localEulerAngles = new Vector3(0, 0, angle);
            lockPaopao.transform.localPosition = new Vector3(posX, posY);
            lockPaopao.GetComponent<UISprite>().width = lineLong;
            isPaopaoShow = true;
        }

        private bool isPaopaoShow;
        /// <summary>
        /// Deactivates only after ShowPaopao has set the flag, so Update's per-frame calls do
        /// nothing while no line is shown.
        /// </summary>
        public void HidePaopao()
        {
            if (isPaopaoShow)
            {
                lockPaopao.SetActive(false);
                lockGuang.SetActive(false);
                isPaopaoShow = false;
            }
        }


        //根据炮台获取算鱼炮子
        public static string GetPaoSprite(int paoId)
        {
            // paoId 1 yields "1_2_0"; any other id yields "_0".
            string spriteName = string.Empty;
            if (paoId == 1)
            {
                spriteName = paoId + "_2";
            }
            spriteName = spriteName + "_0";

            return spriteName;
        }

        public static string GetSprite(int paoId)
        {
            // Returns the same result as GetPaoSprite: "1_2_0" for paoId 1 and "_0" otherwise.
            string huo = string.Empty;
            if (paoId == 1)
            {
                huo = paoId + "_2";
            }
            huo = huo + "_0";
            return huo;
        }
    }
}
