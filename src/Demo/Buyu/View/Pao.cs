/*
 * Runs one player's cannon seat in the fish-shooting scene. Each frame it aims the barrel, either
 * at the owner's locked fish or, while the local player is firing, at the press position. It also
 * plays a five-step recoil and muzzle-flash cycle and refreshes the local player's gold and
 * bankrupt display. SendFireCMD gates a local shot by game mode, deducts gold locally in most
 * modes, then creates the bullet and sends the fire request. Other players' shots are queued
 * through AddWaitingBullet into the owner's WaitingBulletList, and Update releases them one per
 * fire interval. Most members read owner, so SetOwner should run before them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Demo.Buyu.Controller;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using DevelopEngine;
using UnityEngine;

namespace Demo.Buyu.View
{
    public class Pao : MonoBehaviour
    {
        /// <summary>
        /// Geometry of one recoil step: sprite width, height and local x offset. Update picks the
        /// entry by animation step index.
        /// </summary>
        private struct paoXingBianInfo
        {
            public int width;

            public int height;

            public int xPos;

            public float alpha;

            /// <summary>
            /// Every table entry below relies on the default a of 0.
            /// </summary>
            public paoXingBianInfo(int w, int h, int x, int a = 0)
            {
                width = w;
                height = h;
                xPos = x;
                alpha = a;
            }
        }

        /// <summary>
        /// ClearUserPao empties this map. GetUserPao finds seats through Director, not through this
        /// map.
        /// </summary>
        public static Dictionary<uint, Pao> UserPaoMap = new Dictionary<uint, Pao>();

        public GameObject FunctionButton;

        public GameObject panelPaoMenu;

        public BigLock biglock;

        public UISprite spritePaotai;

        private const int maxBulletCount = 30;

        public UILabel labelCurrGold;

        public UILabel labelCurrZuan;

        public GameObject buttonChongZhi;

        public GameObject buttonAddCannonBullet;

        public GameObject buttonDecCannonBullet;

        public GameObject pochan;

        public UISprite huo;

        public GameObject lockPaopao;

        public GameObject lockGuang;

        public int cannonId;

        public int skinId;

        public WidgetVip widgetVip;

        public UILabel labelNick;

        public UISprite SpriteQQzuan;

        public UISprite spriteAvatar;

        public UISprite spriteTitle;

        public User owner;

        public int paoSeat;

        public int PitX;

        public int PitY;

        private bool isFiring;

        /// <summary>
        /// Seconds accumulated in the current firing cycle; it is reset to 0 when the step index
        /// wraps back to 0.
        /// </summary>
        private float time;

        /// <summary>
        /// Recomputed as bulletPerSec times spriteHuoNum, so one full flash cycle lasts one bullet
        /// interval. For example, 4 bullets per second gives 20 frames per second and a 0.25 s
        /// cycle.
        /// </summary>
        private int huoFramePerSec = 25;

        private int spriteNum = 2;

        /// <summary>
        /// Number of flash steps. Both geometry tables are indexed by the same step, so each needs
        /// at least this many entries.
        /// </summary>
        private int spriteHuoNum = 5;

        /// <summary>
        /// Barrel angle in radians, measured from the pit at (PitX, PitY) along the positive x
        /// axis. Update converts it to degrees for the z rotation.
        /// </summary>
        public float RotationHudu;

        private float rz;

        public bool EnergyCannon;

        public GameObject EnergyCannonFx;

        public GameObject GainCoinFx;

        public GameObject QiehuanFx;

        public GameObject JuGuangFx;

        public GameObject GainSkillFx;

        public GameObject GainZuanShiFx;

        private const int MaxCannonType = 8;

        public GameObject pao;

        public Transform scorePanelPos;

        public Transform fxPos;

        public UISprite paoSprite;

        public UISprite paoBuffSprite;

        public GameObject paoBuffBottom;

        public GameObject PaoUnlockSprite;

        public UILabel labelGainCoin;

        public GameObject[] vipTexiaos;

        public GameObject ZhanWei;

        public bool basicInfoIsShow;

        private GameObject basicInfo;

        /// <summary>
        /// Entry 0 is the rest pose, restored when the cycle wraps. Entries 1 to 4 pull the barrel
        /// back (x 60) and then ease it out again (x 90), with width growing from 203 to 254.
        /// </summary>
        private List<paoXingBianInfo> paoInfoArray = new List<paoXingBianInfo>
        {
            new paoXingBianInfo(270, 320, 100),
            new paoXingBianInfo(203, 280, 60),
            new paoXingBianInfo(220, 330, 70),
            new paoXingBianInfo(237, 328, 80),
            new paoXingBianInfo(254, 324, 90)
        };

        /// <summary>
        /// Buff overlay geometry matching paoInfoArray step for step, so the overlay recoils with
        /// the barrel.
        /// </summary>
        private List<paoXingBianInfo> paoBuffInfoArray = new List<paoXingBianInfo>
        {
            new paoXingBianInfo(270, 230, 126),
            new paoXingBianInfo(202, 202, 85),
            new paoXingBianInfo(220, 238, 95),
            new paoXingBianInfo(237, 236, 105),
            new paoXingBianInfo(254, 233, 115)
        };

        /// <summary>
        /// Mirrors the menu panel's active state. HidePaoMenu and OpenPaoMenu preset the opposite
        /// value so the toggle lands where they want.
        /// </summary>
        private bool isPanelPaoMenuShow;

        private GameObject scaleGO;

        private int tmpVipLevel;

        /// <summary>
        /// One coin target per seat, indexed by owner.Pit in GetCoinPositon.
        /// </summary>
        private List<Vector3> coinPosList = new List<Vector3>
        {
            new Vector3(1635f, 40f),
            new Vector3(1635f, 1040f),
            new Vector3(50f, 1040f),
            new Vector3(50f, 40f)
        };

        /// <summary>
        /// Lets HidePaopao skip the SetActive calls on frames where the line is already hidden.
        /// </summary>
        private bool isPaopaoShow;

        /// <summary>
        /// Last bankrupt state applied by SetPoChan, which acts only when the requested state
        /// differs from this.
        /// </summary>
        public bool spriteIsPochan;

        /// <summary>
        /// Maps a name from GetCurrentBulletName to an index into vipTexiaos. Names not listed
        /// here, such as "1_1", "Energy" or "KuangBao_1", show no effect. Skin_85 needs vipTexiaos
        /// to hold at least 11 entries.
        /// </summary>
        private Dictionary<string, int> map = new Dictionary<string, int>
        {
            {
                "100",
                0
            },
            {
                "200",
                1
            },
            {
                "300",
                2
            },
            {
                "400",
                3
            },
            {
                "500",
                4
            },
            {
                "600",
                5
            },
            {
                "700",
                6
            },
            {
                "800",
                7
            },
            {
                "900",
                8
            },
            {
                "Skin_84",
                9
            },
            {
                "Skin_85",
                10
            }
        };

        /// <summary>
        /// True while the idle VIP effect is up. The first firing frame hides it and clears this
        /// flag.
        /// </summary>
        private bool isTexiaoShow;

        /// <summary>
        /// Local tick of the most recent firing frame; the idle timer in Update measures from it.
        /// </summary>
        private long lastFireTick;

        /// <summary>
        /// Local tick at which FireWaitingListBullet last released a queued bullet.
        /// </summary>
        public long lastSendBulletTick;

        public static Pao GetRolePao()
        {
            // Seat of the local player, found through the same lookup as any other user.
            return GetUserPao(User.Role.Id);
        }

        public static Pao GetUserPao(uint userId)
        {
            // Returns null when Director has no pit object for the user. InitAll and
            // hideBasicInfoAll use the result unchecked, so every user in UserData.UserMap needs a
            // pit there.
            if ((UnityEngine.Object)Director.GotUserPit(userId) != (UnityEngine.Object)null)
            {
                return Director.GotUserPit(userId).GetComponent<Pao>();
            }
            return null;
        }

        public static void ClearUserPao()
        {
            UserPaoMap.Clear();
        }

        private int getCaonnonId()
        {
            // Falls back to cannon 1 while no owner is set.
            return (owner == null) ? 1 : owner.CurrCannonId;
        }

        private void Start()
        {
            if ((UnityEngine.Object)FunctionButton != (UnityEngine.Object)null)
            {
                UIEventListener.Get(FunctionButton).onClick = TogglePaoMenu;
            }
            // Sets the flash frame rate from the current fire rate so the flash cycle matches the
            // bullet interval.
            huoFramePerSec = MousePos.bulletPerSec * spriteHuoNum;
            if ((UnityEngine.Object)pochan != (UnityEngine.Object)null)
            {
                pochan.SetActive(false);
            }
            // The sprite getters read owner, so the initial sprites are applied only when an owner
            // is already assigned.
            if (owner != null)
            {
                ChangePaoSprite();
                ChangeHuoSprite();
            }
            if ((UnityEngine.Object)buttonAddCannonBullet != (UnityEngine.Object)null && (UnityEngine.Object)buttonDecCannonBullet != (UnityEngine.Object)null)
            {
                UIEventListener.Get(buttonAddCannonBullet).onClick = OnAddCannonBullet;
                UIEventListener.Get(buttonDecCannonBullet).onClick = OnDecCannonBullet;
            }
            if ((UnityEngine.Object)buttonChongZhi != (UnityEngine.Object)null)
            {
                UIEventListener.Get(buttonChongZhi).onClick = OnChongZhi;
            }
            // The buff overlay starts hidden until SetBigLock or SetBigLock2 turns it on.
            ShowPaoBuff(false, 1);
        }

        private void ShowPaoBuff(bool isShow = true, int type = 1)
        {
            // Type 1 is used by SetBigLock and type 2 by SetBigLock2, giving sprite names paoBuff1
            // and paoBuff2.
            paoBuffSprite.spriteName = "paoBuff" + type;
            paoBuffSprite.gameObject.SetActive(isShow);
            paoBuffBottom.SetActive(isShow);
        }

        private void TogglePaoMenu(GameObject button)
        {
            // Without a panel the flag is left unchanged, so later toggles stay consistent.
            if ((UnityEngine.Object)panelPaoMenu != (UnityEngine.Object)null)
            {
                isPanelPaoMenuShow = !isPanelPaoMenuShow;
                panelPaoMenu.SetActive(isPanelPaoMenuShow);
            }
        }

        public void HidePaoMenu()
        {
            // Presetting true makes the toggle below set the flag false and hide the panel.
            isPanelPaoMenuShow = true;
            TogglePaoMenu(null);
        }

        public void OpenPaoMenu()
        {
            // Presetting false makes the toggle below set the flag true and show the panel.
            isPanelPaoMenuShow = false;
            TogglePaoMenu(null);
        }

        private void OnDisable()
        {
            // Shows the ZhanWei placeholder while this seat is inactive; OnEnable hides it again.
            if ((UnityEngine.Object)ZhanWei != (UnityEngine.Object)null)
            {
                ZhanWei.SetActive(true);
            }
        }

        private void OnEnable()
        {
            if ((UnityEngine.Object)ZhanWei != (UnityEngine.Object)null)
            {
                ZhanWei.SetActive(false);
            }
        }

        public void OnChangeCannon()
        {
            SoundCommon.PlayChangeCannon();
        }

        private void OnChongZhi(GameObject go)
        {
            // Opens mall tab 2 only when NewbieGuide.newbieTips() returns false.
            if (!NewbieGuide.newbieTips())
            {
                Window_Mall.AutoShow(2);
            }
        }

        /// <summary>
        /// The cannon level does not change here. Only the request is sent, while the menu closes
        /// and the pulse and sound play at once.
        /// </summary>
        public void OnAddCannonBullet(GameObject button)
        {
            if (!NewbieGuide.newbieTips())
            {
                HidePaoMenu();
                showQieHuan();
                SoundCommon.PlayChangeCannon();
                RequestSender.Send_ADD_CANNONBULLET_REQUEST();
            }
        }

        public void OnDecCannonBullet(GameObject button)
        {
            if (!NewbieGuide.newbieTips())
            {
                HidePaoMenu();
                showQieHuan();
                SoundCommon.PlayChangeCannon();
                RequestSender.Send_DEC_CANNONBULLET_REQUEST();
            }
        }

        /// <summary>
        /// Plays a two-stage pulse. Over 0.1 s the barrel shrinks to 0.5 and the paoTypeScore label
        /// grows to 1.5, then PaoScaleToNormal settles both. The swap effect shows for 0.5 s.
        /// </summary>
        public void showQieHuan()
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add("scale", Vector3.one * 0.5f);
            hashtable.Add("time", 0.1f);
            hashtable.Add("easeType", iTween.EaseType.linear);
            // iTween calls the callback by method name on oncompletetarget, so renaming
            // PaoScaleToNormal would break the second stage without a compile error.
            hashtable.Add("oncomplete", "PaoScaleToNormal");
            hashtable.Add("oncompletetarget", base.gameObject);
            iTween.ScaleTo(pao, hashtable);
            hashtable["scale"] = Vector3.one * 1.5f;
            hashtable["time"] = 0.1f;
            hashtable["easeType"] = iTween.EaseType.linear;
            hashtable["oncomplete"] = "PaoScaleToNormal";
            hashtable["oncompletetarget"] = base.gameObject;
            // The label is looked up by child name "paoTypeScore"; UpdateBulletTypeScore uses the
            // same child.
            iTween.ScaleTo(base.transform.Find("paoTypeScore").gameObject, hashtable);
            QiehuanFx.SetActive(true);
            GlobalTaskQueue.AddTask(HideQiePaoFx, 0.5f);
        }

        public void PaoScaleToNormal()
        {
            Hashtable hashtable = new Hashtable();
            // Settles the barrel at 0.8 scale, its resting size here, and the label at 1.
            hashtable.Add("scale", Vector3.one * 0.8f);
            hashtable.Add("time", 0.1f);
            hashtable.Add("easeType", iTween.EaseType.linear);
            iTween.ScaleTo(pao, hashtable);
            hashtable["scale"] = Vector3.one;
            iTween.ScaleTo(base.transform.Find("paoTypeScore").gameObject, hashtable);
        }

        private void HideQiePaoFx()
        {
            QiehuanFx.SetActive(false);
        }

        private void showGainCoinFx()
        {
            GainCoinFx.SetActive(true);
            // Each call starts its own 0.5 s coroutine, which switches the effect off when it
            // ends.
            StartCoroutine(hideGainCoinFx());
        }

        private IEnumerator hideGainCoinFx()
        {
            yield return new WaitForSeconds(0.5f);
            GainCoinFx.SetActive(false);
        }

        public void showGainSkillFx()
        {
        }

        public void showGainZuanShiFx()
        {
            GainZuanShiFx.SetActive(true);
            // Hides the effect through the global task queue after 0.5 s, not through a coroutine.
            GlobalTaskQueue.AddTask(delegate
            {
                GainZuanShiFx.SetActive(false);
            }, 0.5f);
        }

        /// <summary>
        /// Runs every frame. It aims the barrel, advances the recoil cycle, handles the idle VIP
        /// effect, and refreshes the local player's gold and bankrupt state and the VIP badge. At
        /// most one queued bullet is released per frame.
        /// </summary>
        private void Update()
        {
            // Aims at the lock target only while the fish is still in FishBase.fishMap; otherwise
            // the lock line is hidden.
            if (owner != null && owner.IsLocked && FishBase.fishMap.ContainsKey(owner.lockFishId))
            {
                Vector3 fishPos = FishBase.GetOne(owner.lockFishId).GetFishPos();
                Vector3 fishPos2 = FishBase.GetOne(owner.lockFishId).GetFishPos();
                // Atan of dy/dx only covers -90 to 90 degrees, so adding π when dx < 0 moves the
                // angle to the left half. For example, dx -100 and dy 100 gives atan(-1) = -π/4,
                // plus π = 3π/4 (135°).
                float num = fishPos.x - (float)PitX;
                float num2 = fishPos.y - (float)PitY;
                RotationHudu = Mathf.Atan(num2 / num);
                if (num < 0f)
                {
                    RotationHudu += (float)Math.PI;
                }
                ShowPaopao(fishPos2);
            }
            else if (!NewbieGuide.isLocked)
            {
                // The lock line stays visible while the newbie guide holds a lock.
                HidePaopao();
            }
            rz = RotationHudu * 180f / (float)Math.PI;
            pao.transform.localEulerAngles = new Vector3(0f, 0f, rz);
            if (isFiring)
            {
                // On the local player's own seat, outside space-fire and the newbie guide, aim
                // follows the press position, clamped by getHuduByPos. This frame's rotation was
                // already applied above, so the new angle shows next frame.
                if (User.Role != null && paoSeat == User.Role.Pit && !MousePos.GetOne().isSpaceFire && !NewbieGuide.GetNewbieState())
                {
                    Vector3 realPos = PositionUtil.RealPos2Default(MousePos.GetOne().getPressPos());
                    RotationHudu = getHuduByPos(realPos);
                }
                time += Time.deltaTime;
                huoFramePerSec = MousePos.bulletPerSec * spriteHuoNum;
                // Example at 4 bullets per second (20 frames per second): time 0.12 gives 2, and
                // (2+1)%5 = 3. The steps run 1, 2, 3, 4, 0, and step 0 is reached once time
                // reaches 0.2 s.
                int num3 = (int)(time * (float)huoFramePerSec);
                num3 = (num3 + 1) % spriteHuoNum;
                if ((UnityEngine.Object)huo != (UnityEngine.Object)null)
                {
                    ChangeHuoSprite(num3);
                }
                // The wrapping frame still applies entry 0 below, so the barrel ends in its rest
                // pose.
                if (num3 == 0)
                {
                    isFiring = false;
                    time = 0f;
                }
                paoSprite.width = paoInfoArray[num3].width;
                paoSprite.height = paoInfoArray[num3].height;
                paoSprite.transform.localPosition = new Vector3(paoInfoArray[num3].xPos, 0f);
                paoBuffSprite.width = paoBuffInfoArray[num3].width;
                paoBuffSprite.height = paoBuffInfoArray[num3].height;
                paoBuffSprite.transform.localPosition = new Vector3(paoBuffInfoArray[num3].xPos, 0f);
                if (isTexiaoShow)
                {
                    ShowVipTexiao();
                    isTexiaoShow = false;
                }
                // Refreshed on every firing frame, so the idle timer below starts only after the
                // cycle ends.
                lastFireTick = ServerTime.GetOne().GetLocalTimeTick();
            }
            else
            {
                // On the 1E+07-per-second scale FireWaitingListBullet uses, 20000000 is two
                // seconds idle. The effect and sprite reset happen once per idle spell because
                // isTexiaoShow is set.
                long num4 = ServerTime.GetOne().GetLocalTimeTick() - lastFireTick;
                if (!isTexiaoShow && num4 > 20000000)
                {
                    isTexiaoShow = true;
                    ShowVipTexiao(true);
                    ChangePaoSprite();
                }
            }
            if (owner != null && owner.Id == User.Role.Id)
            {
                // Bankrupt means gold exactly 0, except in DuiKang and Pk2DanTou modes, where the
                // bankrupt state is cleared.
                if (User.Role.Gold == 0 && !Game.GetOne().isPlayingDuiKangType() && !Game.GetOne().isPlayingPk2DanTouType())
                {
                    SetPoChan();
                }
                else
                {
                    SetPoChan(false);
                }
                // In JuLong and DuiKang the label shows gold minus OutsideGold, floored at 0. For
                // example, Gold 500 and OutsideGold 800 shows 0.
                long num5 = User.Role.BaseInfo.GetShowGold();
                if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingDuiKangType())
                {
                    num5 = Math.Max(0L, User.Role.Gold - UserInfo.Role.OutsideGold);
                }
                labelCurrGold.text = num5.ToString();
                if (Game.GetOne().isPlayingJuLong())
                {
                    Singleton<MoJingModel>.Instance.MoJingNum = num5;
                }
            }
            // Refreshes the badge only when the level differs from the cached tmpVipLevel, which
            // starts at 0.
            if (owner != null && tmpVipLevel != owner.BaseInfo.viplv && widgetVip != null)
            {
                widgetVip.setVipLv(owner.BaseInfo.viplv);
                widgetVip.gameObject.SetActive(true);
                tmpVipLevel = owner.BaseInfo.viplv;
            }
            FireWaitingListBullet();
        }

        /// <summary>
        /// Elastic pulse of the gold label to 1.2 over 0.5 s. ScaleToMin, called by name with the
        /// label as its parameter, brings it back to 1.
        /// </summary>
        public void GoldScaleAnimate()
        {
            scaleGO = labelCurrGold.gameObject;
            Hashtable hashtable = new Hashtable();
            hashtable.Add("scale", Vector3.one * 1.2f);
            hashtable.Add("time", 0.5f);
            hashtable.Add("easeType", iTween.EaseType.easeInElastic);
            hashtable.Add("oncomplete", "ScaleToMin");
            hashtable.Add("oncompletetarget", base.gameObject);
            hashtable.Add("oncompleteparams", scaleGO);
            iTween.ScaleTo(scaleGO, hashtable);
        }

        public void ScaleToMin(GameObject go)
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add("scale", Vector3.one);
            hashtable.Add("time", 0.5f);
            hashtable.Add("easeType", iTween.EaseType.easeInElastic);
            iTween.ScaleTo(go, hashtable);
        }

        public void Fire(float rotation)
        {
            RotationHudu = rotation;
            // time is not reset here, so a Fire during a running cycle continues that cycle, not
            // starting over.
            isFiring = true;
        }

        public void FireSound()
        {
            // Only the local player's own seat plays the fire sound.
            if (User.Role != null && owner != null && owner.Id == User.Role.Id)
            {
                SoundCommon.PlayPaoBase();
            }
        }

        /// <summary>
        /// Computes the angle from the pit to pos, with the same quadrant fix as Update. It clamps
        /// the result to 5 to 175 degrees. For example, dx -50 and dy -10 gives atan(0.2) + π,
        /// about 191°, which is clamped to 175°.
        /// </summary>
        public float getHuduByPos(Vector3 pos)
        {
            // A position of (0,0) is treated as no input and keeps the current angle.
            if (pos.x == 0f && pos.y == 0f)
            {
                return RotationHudu;
            }
            float num = pos.x - (float)PitX;
            float num2 = pos.y - (float)PitY;
            float num3 = Mathf.Atan(num2 / num);
            if (num < 0f)
            {
                num3 += (float)Math.PI;
            }
            float num4 = PositionUtil.Jiaodu2Hudu(175f);
            if (num3 > num4)
            {
                num3 = num4;
            }
            float num5 = PositionUtil.Jiaodu2Hudu(5f);
            if (num3 < num5)
            {
                num3 = num5;
            }
            return num3;
        }

        /// <summary>
        /// Returns false when the shot is refused. When it returns true, cost has been taken in
        /// most modes, a local bullet exists and the request has been sent.
        /// </summary>
        public bool SendFireCMD(Vector3 pos)
        {
            // Refuses once more than 30 bullets exist; at exactly 30, one more shot is still
            // allowed.
            if (Bullet.bulletMap.Count > 30)
            {
                return false;
            }
            if (User.Role.readyDanTouType > 0)
            {
                return false;
            }
            if (UserInfo.Role != null && Game.GetOne().isPlayingJingDianType())
            {
                // Does not return here; the cost check below still decides whether the shot goes
                // out.
                if (User.Role.Gold == 0 && User.Role.getBulletNum() < 1)
                {
                    Window_JiuJiJin.LowMoney();
                    Window_Mall.AutoShow(2);
                }
                // When the room's config sets a minimum multiple and the player holds more gold
                // than it while using a lower bullet value, the shot is refused. For example,
                // minimum 100, gold 5000 and bullet 50 is refused.
                if (GameConfig.GameConfigMap != null && GameConfig.GameConfigMap.ContainsKey((int)Game.GetOne().GetGameType()) && User.Role.Gold > GameConfig.GameConfigMap[(int)Game.GetOne().GetGameType()].NeedMinCannonMultiple && GameCommon.BulletTypeArray[User.Role.CurrBulletType] < GameConfig.GameConfigMap[(int)Game.GetOne().GetGameType()].NeedMinCannonMultiple)
                {
                    AutoChangePaoPanel.Show();
                    return false;
                }
                // Checks the multiplied cost against gold. When the shot is refused, both
                // auto-fire modes are switched off; the prompt appears only when some gold
                // remains.
                if ((User.Role.isBigLocked2 ? 3 : (User.Role.isBigLocked ? 2 : 1)) * GameCommon.BulletTypeArray[User.Role.CurrBulletType] > User.Role.Gold)
                {
                    if (User.Role.Gold != 0)
                    {
                        AutoChangePaoPanel.Show();
                    }
                    MousePos.SetAutoFire(false);
                    MousePos.SetLockAutoFire(false);
                    return false;
                }
                // Gold is deducted locally before the request is sent. Cost is the bullet value
                // times 3 for isBigLocked2, times 2 for isBigLocked, otherwise times 1. For
                // example, a 100 bullet under BigLock2 costs 300. The affordability check above
                // compares against this same multiplied cost.
                if (User.Role.isBigLocked2)
                {
                    User.Role.Gold -= 3 * GameCommon.BulletTypeArray[User.Role.CurrBulletType];
                }
                else if (User.Role.isBigLocked)
                {
                    User.Role.Gold -= 2 * GameCommon.BulletTypeArray[User.Role.CurrBulletType];
                }
                else
                {
                    User.Role.Gold -= GameCommon.BulletTypeArray[User.Role.CurrBulletType];
                }
            }
            else if (Game.GetOne().isPlayingDuiKangType())
            {
                // DuiKang spends RacePanel's bullet count instead of gold; at zero it shows the
                // finish panel.
                if (RacePanel.GetOne().currentBulletNum > 0)
                {
                    RacePanel.GetOne().DecCurrBulletNum();
                }
                else
                {
                    RacePanel.GetOne().finishPanel.SetActive(true);
                    return false;
                }
            }
            else if (Game.GetOne().isPlayingJuLong())
            {
                // Uses the same 1, 2 or 3 multiplier as classic mode. This branch only checks gold
                // and deducts nothing locally.
                long num = 0L;
                num = ((!User.Role.isBigLocked2) ? ((!User.Role.isBigLocked) ? GameCommon.BulletTypeArray[User.Role.CurrBulletType] : (2 * GameCommon.BulletTypeArray[User.Role.CurrBulletType])) : (3 * GameCommon.BulletTypeArray[User.Role.CurrBulletType]));
                if (User.Role.Gold < num)
                {
                    MousePos.SetAutoFire(false);
                    MousePos.SetLockAutoFire(false);
                    Window_MoJingTransform.Show();
                    return false;
                }
            }
            else
            {
                // Compares the base bullet value, without the lock multiplier, against
                // BaseInfo.Gold.
                if (GameCommon.BulletTypeArray[User.Role.CurrBulletType] > User.Role.BaseInfo.Gold)
                {
                    Window_Mall.AutoShow(2);
                    MousePos.SetAutoFire(false);
                    MousePos.SetLockAutoFire(false);
                    return false;
                }
                // Consumes one DaJiangInGamePanel bullet before the gold deduction. If the panel
                // is absent or empty, the shot is refused with nothing deducted.
                if (DaJiangInGamePanel.GetOne() != null && DaJiangInGamePanel.GetOne().currentBulletNum > 0)
                {
                    DaJiangInGamePanel.GetOne().DecCurrBulletNum();
                }
                else
                {
                    return false;
                }
                if (User.Role.isBigLocked2)
                {
                    User.Role.Gold -= 3 * GameCommon.BulletTypeArray[User.Role.CurrBulletType];
                }
                else if (User.Role.isBigLocked)
                {
                    User.Role.Gold -= 2 * GameCommon.BulletTypeArray[User.Role.CurrBulletType];
                }
                else
                {
                    User.Role.Gold -= GameCommon.BulletTypeArray[User.Role.CurrBulletType];
                }
            }
            // Bullet.Create returns an id that is sent with the request to link the local bullet
            // to it.
            int num2 = Bullet.Create(1, User.Role.Id, getHuduByPos(pos), ServerTime.GetOne().GetServerTimeTick());
            RequestSender.Send_FIRE_REQUST(getHuduByPos(pos), ServerTime.GetOne().GetServerTimeTick(), num2);
            // Notifies the beginner reward window of each accepted shot.
            Window_BeginnersXuanShang.shotPao();
            return true;
        }

        public Pao SetCannonId(int cId)
        {
            cannonId = cId;
            // Returns this so calls can chain, as InitAll does.
            return this;
        }

        public int GetCannonId()
        {
            return cannonId;
        }

        public Pao SetSkinId(int sId)
        {
            skinId = sId;
            return this;
        }

        public int GetSkinId()
        {
            return skinId;
        }

        /// <summary>
        /// Picks a name in priority order: JuLong, skin, BigLock2, BigLock, energy cannon, then
        /// cannon id. Cannon 3 gives "3", and ids 0 or 1 give "1_1". ShowVipTexiao looks these
        /// names up in map.
        /// </summary>
        public string GetCurrentBulletName()
        {
            if (Game.GetOne().isPlayingJuLong())
            {
                return "10000";
            }
            if (skinId != 0)
            {
                return "Skin_" + skinId;
            }
            if (owner != null && owner.isBigLocked2)
            {
                return "KuangBao_2";
            }
            if (owner != null && owner.isBigLocked)
            {
                return "KuangBao_1";
            }
            if (owner != null && Director.IsEnergyCannon(owner.Id))
            {
                return "Energy";
            }
            return (cannonId > 1) ? cannonId.ToString() : "1_1";
        }

        /// <summary>
        /// Base barrel sprite name; ChangePaoSprite appends the frame. Cannon 1 gives "1_0", other
        /// ids give their number (for example "5_0" after the suffix), and skins give
        /// "skin_&lt;id&gt;".
        /// </summary>
        public string GetCurrentPaoSprite()
        {
            if (Game.GetOne().isPlayingJuLong())
            {
                return "lpao";
            }
            if (GameCommon.BulletTypeArray == null || owner == null)
            {
                return "1_0";
            }
            if (skinId != 0)
            {
                return "skin_" + skinId;
            }
            if (cannonId == 1)
            {
                if (GameCommon.BulletTypeArray[owner.CurrBulletType] >= 300)
                {
                    return cannonId + "_0";
                }
                return cannonId + "_0";
            }
            return cannonId.ToString();
        }

        /// <summary>
        /// Only skins 84 and 85 have their own flash set. Everything else uses "1", or "0" while
        /// owner or the bullet table is missing.
        /// </summary>
        public string GetCurrentHuoSprite()
        {
            if (GameCommon.BulletTypeArray == null || owner == null)
            {
                return "0";
            }
            if (skinId == 84 || skinId == 85)
            {
                return "skin_" + skinId;
            }
            if (cannonId == 1)
            {
                if (GameCommon.BulletTypeArray[owner.CurrBulletType] >= 300)
                {
                    return "1";
                }
                return "1";
            }
            return "1";
        }

        public string GetCurrentPaoBottomSprite()
        {
            // Skins win over the cannon id, for example "bottom_skin_84" against "bottom_3".
            return (skinId != 0) ? ("bottom_skin_" + skinId) : ("bottom_" + cannonId);
        }

        public void ChangeHuoSprite(int spriteIndex = 0)
        {
            string currentHuoSprite = GetCurrentHuoSprite();
            // Builds a name such as "huo_1_3" for flash step 3.
            huo.spriteName = "huo_" + currentHuoSprite + "_" + spriteIndex;
            // The base sprite is refreshed only on step 0, and never in JuLong.
            if (!Game.GetOne().isPlayingJuLong() && spriteIndex == 0)
            {
                spritePaotai.spriteName = GetCurrentPaoBottomSprite();
            }
        }

        public void ChangePaoSprite(int spriteIndex = 0)
        {
            // JuLong leaves the barrel sprite untouched. Otherwise the VIP effect is re-shown
            // along with the new sprite.
            if (!Game.GetOne().isPlayingJuLong())
            {
                string currentPaoSprite = GetCurrentPaoSprite();
                paoSprite.spriteName = currentPaoSprite + "_" + spriteIndex;
                if (spriteIndex == 0)
                {
                    spritePaotai.spriteName = GetCurrentPaoBottomSprite();
                }
                ShowVipTexiao(true);
            }
        }

        public void UpdateScore(long currScore)
        {
            labelCurrGold.text = currScore.ToString();
            if (Game.GetOne().isPlayingJuLong())
            {
                Singleton<MoJingModel>.Instance.MoJingNum = currScore;
            }
        }

        public void UpdateDiamond(long currDiamond)
        {
            if ((UnityEngine.Object)labelCurrZuan != (UnityEngine.Object)null)
            {
                labelCurrZuan.text = currDiamond.ToString();
            }
        }

        public void UpdateBulletTypeScore(int bulletType)
        {
            // When the index is beyond the current bullet table, this retries every second until
            // the table is long enough.
            if (bulletType > GameCommon.BulletTypeArray.Length - 1)
            {
                GlobalTaskQueue.AddTask(delegate
                {
                    UpdateBulletTypeScore(bulletType);
                }, 1f);
                return;
            }
            int num = GameCommon.BulletTypeArray[bulletType];
            base.transform.Find("paoTypeScore").GetComponent<UILabel>().text = num.ToString();
        }

        public void SetEnergyCannon(bool isEnergy)
        {
            EnergyCannon = isEnergy;
            // SetBigLock and SetBigLock2 also drive EnergyCannonFx, so the most recent of these
            // calls decides its state.
            EnergyCannonFx.SetActive(isEnergy);
        }

        public void SetBigLock(bool isBigLock)
        {
            EnergyCannonFx.SetActive(isBigLock);
            ShowPaoBuff(isBigLock);
        }

        public void SetBigLock2(bool isBigLock)
        {
            EnergyCannonFx.SetActive(isBigLock);
            ShowPaoBuff(isBigLock, 2);
        }

        public void ShowScorePanel(long score, string fishName, int level = 0)
        {
            // The score panel appears at the scorePanelPos offset from this seat.
            ScorePanel.GetOne(owner.Id, scorePanelPos.localPosition + base.transform.localPosition, score, fishName, level);
        }

        public void ShowItemPanel(string fishName, int itemId)
        {
            ScorePanel.GetOne(owner.Id, scorePanelPos.localPosition + base.transform.localPosition, 0L, fishName, 1, itemId);
        }

        public Vector3 GetPaoPos()
        {
            return base.transform.localPosition;
        }

        public Vector3 GetPaoUpPos()
        {
            return scorePanelPos.localPosition + base.transform.localPosition;
        }

        public Vector3 GetPaoNearUpPos()
        {
            Vector3 localPosition = scorePanelPos.localPosition;
            Vector3 vector = new Vector3(localPosition.x, localPosition.y, 0f);
            // Moves the point 150 toward the screen centre: down when the offset's y is positive,
            // otherwise up. For example, y 200 becomes 50.
            vector = ((!(localPosition.y > 0f)) ? new Vector3(localPosition.x, localPosition.y + 150f, 0f) : new Vector3(localPosition.x, localPosition.y - 150f, 0f));
            return vector + base.transform.localPosition;
        }

        public Vector3 GetFxPos()
        {
            return fxPos.localPosition + base.transform.localPosition;
        }

        /// <summary>
        /// Resets every user's seat to cannon id 0 and the score label to bullet type 0.
        /// </summary>
        public static void InitAll()
        {
            foreach (User value in UserData.UserMap.Values)
            {
                Pao userPao = GetUserPao(value.Id);
                userPao.SetCannonId(0).ChangePaoSprite();
                userPao.UpdateBulletTypeScore(0);
            }
        }

        public void SetOwner(User user)
        {
            owner = user;
            // Without widgetVip the method stops after storing the owner, so nickname, QQzuan
            // sprite and info-panel wiring are skipped.
            if (user == null || !(widgetVip != null))
            {
                return;
            }
            if (user.VipLevel > 0)
            {
                widgetVip.gameObject.SetActive(true);
                widgetVip.setVipLv(user.VipLevel);
            }
            else
            {
                widgetVip.gameObject.SetActive(false);
            }
            labelNick.text = user.BaseInfo.NickName;
            QQzuan.setSprite(user.Id, SpriteQQzuan);
            // For other players in JingDian or JuLong, clicking their barrel toggles their info
            // panel, which starts hidden.
            if (owner.Id != User.Role.Id && (Game.GetOne().isPlayingJingDianType() || Game.GetOne().isPlayingJuLong()))
            {
                basicInfo = labelNick.gameObject.transform.parent.gameObject;
                UIEventListener.Get(pao).onClick = clickHideBasicInfo;
                basicInfoIsShow = false;
                hideBasicInfo();
            }
        }

        public Vector3 GetCoinPositon()
        {
            try
            {
                // A pit outside the four entries, or a null owner, ends in the catch and gives
                // Vector3.zero.
                return coinPosList[owner.Pit];
            }
            catch (Exception)
            {
                return Vector3.zero;
            }
        }

        /// <summary>
        /// Draws the lock line from the barrel to endPos in this seat's local space. The sprite is
        /// centred on the midpoint and sized to the distance.
        /// </summary>
        public void ShowPaopao(Vector3 endPos)
        {
            Vector3 localPosition = pao.transform.localPosition;
            endPos -= base.transform.localPosition;
            lockPaopao.SetActive(true);
            lockGuang.SetActive(true);
            float num = endPos.x - localPosition.x;
            float num2 = endPos.y - localPosition.y;
            float num3 = Mathf.Sqrt(num * num + num2 * num2);
            // The length is snapped down to a multiple of 31. For example, 100.7 becomes 100, then
            // 3 × 31 = 93.
            int width = (int)num3 / 31 * 31;
            float x = localPosition.x + num / 2f;
            float y = localPosition.y + num2 / 2f;
            // No π correction is needed: the sprite is centred on the midpoint, so rotating it by
            // 180° gives the same segment.
            float z = Mathf.Atan(num2 / num) * 180f / (float)Math.PI;
            lockPaopao.transform.localEulerAngles = new Vector3(0f, 0f, z);
            lockPaopao.transform.localPosition = new Vector3(x, y);
            lockPaopao.GetComponent<UISprite>().width = width;
            isPaopaoShow = true;
        }

        public void HidePaopao()
        {
            if (isPaopaoShow)
            {
                lockPaopao.SetActive(false);
                lockGuang.SetActive(false);
                isPaopaoShow = false;
            }
        }

        public void SetPoChan(bool isPochan = true)
        {
            // Acts only on a change and never in JuLong. Entering bankruptcy requests user info;
            // leaving it calls LowMoney(false).
            if (pochan != null && spriteIsPochan != isPochan && !Game.GetOne().isPlayingJuLong())
            {
                if (isPochan)
                {
                    PackSender.GetUserInfo();
                }
                else
                {
                    Window_JiuJiJin.LowMoney(false);
                }
                pochan.SetActive(isPochan);
                spriteIsPochan = isPochan;
            }
        }

        public void SetGainCoin(long coin = 0L)
        {
            showGainCoinFx();
            // The coin animation starts at a fixed screen point, not at this seat.
            GainCoinAnimation.GetOne(new Vector3(1780f, 80f), coin);
        }

        public void ShowVipTexiao(bool isShow = false)
        {
            // Hides every effect first, so at most one is visible. For example, Skin_84 then shows
            // index 9.
            for (int i = 0; i < vipTexiaos.Length; i++)
            {
                vipTexiaos[i].SetActive(false);
            }
            if (isShow && map.ContainsKey(GetCurrentBulletName()))
            {
                vipTexiaos[map[GetCurrentBulletName()]].SetActive(true);
            }
        }

        public void ShowJuGuangFx(bool isShow = true)
        {
            JuGuangFx.SetActive(isShow);
        }

        public static string GetPaoSprite(int paoId)
        {
            string text = string.Empty;
            // paoId 1 gives "1_2_0"; any other id gives "_0".
            if (paoId == 1)
            {
                text = paoId + "_2";
            }
            return text + "_0";
        }

        public static string GetSprite(int paoId)
        {
            string text = string.Empty;
            if (paoId == 1)
            {
                text = paoId + "_2";
            }
            return text + "_0";
        }

        public void AddWaitingBullet(CMDSSendBullet bullet)
        {
            // Queues only bullets whose timestamp is within 30000000 server ticks of now, three
            // seconds on the 1E+07 scale. Bullets are dropped while there is no owner.
            if (ServerTime.GetOne().GetServerTimeTick() - bullet.time <= 30000000)
            {
                if (owner != null)
                {
                    owner.WaitingBulletList.Add(bullet);
                }
            }
        }

        private void FireWaitingListBullet()
        {
            long num = ServerTime.GetOne().GetLocalTimeTick() - lastSendBulletTick;
            // Adds 333333 ticks (about 1/30 s) of head start. At 4 bullets per second the
            // 2,500,000-tick interval is met after about 2,166,667 real ticks.
            num += 333333L;
            if (owner != null && owner.WaitingBulletList.Count > 0 && (float)num > 1f / (float)MousePos.bulletPerSec * 1E+07f)
            {
                // Releases the oldest queued bullet first, converting its server rotation to a
                // local angle.
                CMDSSendBullet cMDSSendBullet = owner.WaitingBulletList[0];
                Bullet.Create(cMDSSendBullet.id, cMDSSendBullet.userId, PositionUtil.HuduTransform2Local(PositionUtil.RotationServer2Local(cMDSSendBullet.rotation)), ServerTime.GetOne().GetServerTimeTick());
                owner.WaitingBulletList.RemoveAt(0);
                lastSendBulletTick = ServerTime.GetOne().GetLocalTimeTick();
            }
        }

        public void SetUserAvatar()
        {
            if (spriteAvatar != null)
            {
                // Reads owner without a check, so SetOwner must run first.
                spriteAvatar.spriteName = owner.BaseInfo.Avatar.ToString();
            }
        }

        public void SetUserTitle()
        {
            if (spriteTitle != null)
            {
                spriteTitle.spriteName = MonoSingleton<UserTitleData>.Instance.GetTitleImageById(owner.BaseInfo.TitleId);
            }
        }

        private void clickHideBasicInfo(GameObject go)
        {
            // Closes every other player's open panel, then flips this seat's flag only for a real
            // click; a null argument just reapplies the flag.
            hideBasicInfoAll();
            if ((bool)go)
            {
                basicInfoIsShow = !basicInfoIsShow;
            }
            hideBasicInfo();
        }

        private void hideBasicInfo()
        {
            // SetActive is called only when the panel's state differs from the flag. basicInfo is
            // assigned in SetOwner.
            if (basicInfo.activeInHierarchy != basicInfoIsShow)
            {
                basicInfo.SetActive(basicInfoIsShow);
            }
        }

        public static void hideBasicInfoAll()
        {
            foreach (User value in UserData.UserMap.Values)
            {
                Pao userPao = GetUserPao(value.Id);
                // The local player's own seat is skipped.
                if (value.Id != User.Role.Id && userPao.basicInfoIsShow)
                {
                    userPao.basicInfoIsShow = false;
                    userPao.hideBasicInfo();
                }
            }
        }
    }
}
