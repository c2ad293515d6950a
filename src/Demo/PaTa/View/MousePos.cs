/*
 * Turns presses on the play area, a space-key hook and auto-fire flags into shots. A press starts
 * the Fire coroutine, which every 0.05 seconds picks a target in default coordinates, rate-limits
 * shots by bulletPerSec and hands them to Pao.Instance.SendFireCMD. While the role has a locked
 * fish or a ready warhead type, a press selects a fish instead, and shots aim at the locked fish.
 * Update restarts the coroutine for auto-fire, and the runing flag keeps a single loop alive.
 * OnHover and OnGUI replace the system cursor with mouseTexture.
 */
using Demo.Buyu.View;
using Demo.Buyu.Network;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.PaTa.Model;
using UnityEngine;
using System.Collections;
using System;

namespace Demo.PaTa.View
{
    public class MousePos : MonoBehaviour
    {
        public static int bulletPerSec = 5;
        public static float bulletSoundPerSec = 5.5f;

        private Vector3 pos = Vector3.zero;
        private long lastTick;
        public int mouseWidth = 100;
        public int mouseHeight = 100;

        private bool isPressed;
        public static bool autoFire = false;
        public static bool lockAutoFire = false;
        public bool isSpaceFire = false;
        public GameObject shuiBo;
        private bool isFireSuccess = true;
        public Texture mouseTexture;
        private static MousePos instance;

        private void OnHover(bool isOver)
        {
            if (isOver)
            {
                Cursor.visible = false;
            }
            else
            {
                Cursor.visible = true;
            }
        }

        /// <summary>
        /// GUI space has its origin at the top left while Input.mousePosition starts at the bottom
        /// left, so y is flipped. The texture is centred by subtracting half its size, which is 50
        /// for the default 100.
        /// </summary>
        private void OnGUI()
        {
            if (Cursor.visible == false)
            {
                GUI.DrawTexture(new Rect(Input.mousePosition.x - mouseWidth / 2, Screen.height - Input.mousePosition.y - mouseHeight / 2, mouseWidth, mouseHeight), mouseTexture);
            }
        }
        //获取位置
        public Vector3 getPressPos()
        {
            return pos;
        }

        public void setPressVector3(Vector3 v)
        {
        }

        /// <summary>
        /// pos starts at the screen centre, so a shot fired before any press aims there.
        /// </summary>
        void Start()
        {
            instance = gameObject.GetComponent<MousePos>();
            //默认位置
            pos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            UIEventListener.Get(this.gameObject).onPress = onPress;
            UIEventListener.Get(this.gameObject).onClick = onClick;


        }

        //获得鼠标实例
        public static MousePos GetOne()
        {
            return instance;
        }

        //按下的时候
        private void onPress(GameObject go,bool aa)
        {
            isSpaceFire = false;
            onPressAction(aa);

        }
        /// <summary>
        /// Space-key presses set isSpaceFire, so Fire aims with a zero vector, and Pao.getHuduByPos
        /// answers that with the barrel's current angle.
        /// </summary>
        public void onSpacePress(bool aa)
        {
            isSpaceFire = true;
            onPressAction(aa);
        }

        /// <summary>
        /// Releasing only clears isPressed. A running Fire loop then continues only while autoFire
        /// or lockAutoFire is set.
        /// </summary>
        private void onPressAction(bool aa)
        {
            isPressed = aa;

            if (isPressed)
                StartCoroutine(Fire());
        }


        //点击的时候会有点击效果,和玩法无关
        private void onClick(GameObject go)
        {
            Common.View.DanTouPanel.Hide();
        }

        bool runing = false;
        private long lastSoundTick;

        //射击
        IEnumerator Fire()
        {
            // A second Fire started while one is running exits at once, so presses and Update's
            // restarts never run two loops.
            if (runing)
                yield break;
            runing = true;

            while (isPressed || autoFire || lockAutoFire)
            {

                if (isPressed)
                {
                    // The mouse position is sampled only while pressed, so auto-fire without a
                    // press keeps shooting at the last pos.
                    pos = Input.mousePosition;
                }
                Vector3 v = PositionUtil.RealPos2Default(pos);

                if (isSpaceFire)
                {
                    v = Vector3.zero;
                }


                //default pos
                if (PositionUtil.InRange(v, new Rect(-10, -10, 1930, 1090)) && User.Role != null)
                {

                    if (User.Role.IsLocked|| User.Role.readyDanTouType>0)
                    {
                        FishBase fish=null;
                        if (isPressed )
                        {
                            //点击鱼
                            fish= FishBase.GetFishByPos(v);
                            if (fish != null)
                            {
                                DebugLog.Info("=========点中的鱼" + fish.id);
                                             
                                //发射弹头操作
                                if (User.Role.readyDanTouType > 0)
                                {

                                    //触发一次弹头操作
                                    DanTouCatchFish cd1 = new DanTouCatchFish();
                                    cd1.dantouType= User.Role.readyDanTouType;
                                    cd1.fishId= fish.id;

                                }
                                else
                                {
                                    FunctionPanel.Instance.suodingFish(fish.id);
                                }
                            }
                            else
                            {
                                Debug.Log("=========点空了");
                            }

                            // Clearing isPressed makes one press pick one fish. After this
                            // iteration's shot, the loop carries on only under auto-fire.
                            isPressed = false;
                        }

                        // When the locked fish still exists, its position replaces the aim point,
                        // so shots follow it.
                        FishBase futureFish = FishBase.GetOne(User.Role.lockFishId);
                        if (futureFish != null)
                        {
                            v = futureFish.GetFishPos();
                        }

                    }

                

                    // break ends the loop, and runing is reset after it, so a later press or
                    // Update can start Fire again.
                    if (Window_Mall.instance != null)
                    {
                        //购买界面呼出来的时候,不能射击
                        break;
                    }

                    if (JiXieBossPanel.GetOne() != null)
                    {
                        //BOSS 出现的特定时间内不能射击
                        if (!JiXieBossPanel.GetOne().GetBossCanAttack())
                        {
                            break;
                        }
                    }

                    // A tick is 100 ns, so 10000000 ticks is one second. With bulletPerSec 5 the
                    // threshold is 2,000,000 ticks; adding 333333 lets a shot through once about
                    // 1,666,667 ticks (about 0.17 s) have passed since lastTick.
                    long delt = DateTime.Now.Ticks - lastTick;
                    delt += 333333;
                    if (delt > 10000000 / bulletPerSec)
                    {
                        FireCall();
                        //Send
                        isFireSuccess = Pao.Instance.SendFireCMD(v);
                        lastTick = DateTime.Now.Ticks;
                     }

                    // Sound is limited to one per 10000000/5.5 ≈ 1,818,181 ticks, and plays only
                    // if the last SendFireCMD created a bullet.
                    if(DateTime.Now.Ticks - lastSoundTick>10000000/bulletSoundPerSec)
                    {
                        if (isFireSuccess)
                        {
                            Pao.Instance.FireSound();
                            lastSoundTick= DateTime.Now.Ticks;
                        }
                    }
                }
                yield return new WaitForSeconds(0.05f);

            }
 

            runing = false;
        }
        private void FireCall()
        {
            if (GetOutTips.GetOne() != null)
            {
                GetOutTips.GetOne().MarkLastFire();
            }
        }


        // Update is called once per frame
        void Update()
        {

            if (autoFire|| lockAutoFire)
            {
                // Restarts Fire when auto-fire is on and more than 1,000,000 ticks (0.1 s) have
                // passed since the last shot. If a loop is already running, the new call returns
                // immediately.
                if ((DateTime.Now.Ticks - lastTick) > 1000000)
                {
                    StartCoroutine(Fire());
                }
            }
        }

        /// <summary>
        /// Needs the instance assigned in Start. Turning auto-fire on or off also sets isSpaceFire,
        /// so auto shots aim along the barrel's current angle until the next mouse press clears it.
        /// </summary>
        public static void SetAutoFire(bool isAutoFire = false)
        {
            GetOne().isSpaceFire = true;
            autoFire = isAutoFire;
        }
        public static void SetLockAutoFire(bool isAutoFire = false)
        {
            lockAutoFire = isAutoFire;
        }

    }//End MousePos
}
