/*
 * Turns presses on this UI object, space-key presses and the static auto-fire flags into cannon
 * shots and fish targeting. A press starts the Fire coroutine. While a press is held or either
 * auto-fire flag is set, Fire loops every 0.05 s: it reads the aim point, picks a lock or warhead
 * target, checks a set of UI states that block shooting, and spaces shots and sounds by local time
 * ticks. Update restarts that loop for auto-fire when no shot has gone out for a while, and the
 * runing flag keeps only one loop alive at a time. The component also hides the system cursor
 * while hovered and draws its own texture in its place.
 */
using UnityEngine;
using System.Collections;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Buyu.Controller;
using Demo.Lib;
using Demo.Common.View;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    public class MousePos : MonoBehaviour
    {

        /// <summary>
        /// Start sets this from the object's own component and GetOne returns it, so static callers
        /// such as SetAutoFire reach the live component through it.
        /// </summary>
        private static MousePos instance = null;

        /// <summary>
        /// Static, so it is shared by every instance; Fire sets it to 10 for an energy cannon and
        /// to 5 otherwise.
        /// </summary>
        public static int bulletPerSec = 5;
        public static float bulletSoundPerSec = 5.5f;

        /// <summary>
        /// Aim point in screen pixels. It starts at the screen centre and follows the mouse only
        /// while a press is held, so auto-fire keeps aiming at the last pressed point.
        /// </summary>
        private Vector3 pos = Vector3.zero;
        /// <summary>
        /// Local tick of the last sent shot; Fire spaces shots from it, and Update uses it to
        /// decide that auto-fire has stalled.
        /// </summary>
        private long lastTick = 0;
        private bool isPressed = false;

        public static bool autoFire = false;
        public static bool lockAutoFire = false;
        /// <summary>
        /// When true, Fire aims at the origin of the default coordinate space instead of the mouse;
        /// mouse presses clear it, while space presses and SetAutoFire set it.
        /// </summary>
        public bool isSpaceFire = false;
        public GameObject shuiBo;

        public int mouseWidth = 100;
        public int mouseHeight = 100;

        public Texture mouseTexture;

        /// <summary>
        /// Guards Fire so that overlapping StartCoroutine calls from presses and Update do not run
        /// parallel firing loops.
        /// </summary>
        private bool runing = false;
        private long lastSoundTick = 0;

        /// <summary>
        /// Result of the last SendFireCMD; the fire sound plays only while the latest shot
        /// succeeded.
        /// </summary>
        private bool isFireSuccess = true;

        static GlobalTaskQueue.DelegateTask pg;

        /// <summary>
        /// Hiding the system cursor here is what makes OnGUI draw the texture cursor instead.
        /// </summary>
        private void OnHover(bool isOver)
        {
            if (isOver)
            {
                Cursor.visible = false;
            }else
            {
                Cursor.visible = true;
            }
        }

        void OnGUI()
        {
            if (!Cursor.visible)
            {
                // GUI rectangles count y from the top while Input.mousePosition counts from the
                // bottom, hence Screen.height minus y. Subtracting half the size centres the
                // texture, e.g. 50 pixels each way for the default 100x100.
                GUI.DrawTexture(new Rect(Input.mousePosition.x - mouseWidth / 2, Screen.height - Input.mousePosition.y - mouseHeight / 2, mouseWidth, mouseHeight), mouseTexture);
            }
        }

        public Vector3 getPressPos() { return pos; }

        public void setPressVector3(Vector3 v) {
        }

        public static MousePos GetOne()
        {
            return MousePos.instance;
        }

        /// <summary>
        /// The first Fire call clears this, so the cannon menu is hidden and tip 1 is shown only
        /// once per component lifetime.
        /// </summary>
        bool showStartPlace = true;

        IEnumerator lateShowTips()
        {
            yield return new WaitForSeconds(3);
            GameTipsPanel.Show(2, 3, true);
        }

        // Use this for initialization
        void Start()
        {
            MousePos.instance = gameObject.GetComponent<MousePos>();

            // The key is built from the role id, so the delayed tip shows once per role on this
            // device; the flag is written before the coroutine starts.
            if (LocalStorage.GetString(Common.Model.UserInfo.Role.Id + "_" + "Newbie_Show_SuoDing_Tips_") != "true")
            {
                LocalStorage.SetString(Common.Model.UserInfo.Role.Id + "_" + "Newbie_Show_SuoDing_Tips_", "true");
                StartCoroutine(lateShowTips());
            }

            pos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            UIEventListener.Get(gameObject).onPress = onPress;
            UIEventListener.Get(gameObject).onClick = onClick;
            lastTick = ServerTime.GetOne().GetLocalTimeTick();

            // Opens the role's cannon menu half a second after start, through the global task
            // queue.
            GlobalTaskQueue.AddTask(()=> { 
                
                Pao.GetRolePao().OpenPaoMenu();
            },0.5f, string.Empty);
        }

        void onPress(GameObject go,bool aa)
        {
            isSpaceFire = false;
            onPressAction(aa);
        }

        public void onSpacePress(bool aa)
        {
            isSpaceFire = true;
            onPressAction(aa);
        }

        /// <summary>
        /// A release only clears isPressed; the running loop sees this on its next pass and ends
        /// unless an auto-fire flag is set.
        /// </summary>
        void onPressAction(bool aa)
        {
            isPressed = aa;
            if (isPressed)
            {
                StartCoroutine(Fire());
            }
        }

        void onClick(GameObject go)
        {
            MenuPanel.Hide();
            DanTouPanel.Hide();//隐藏弹头
            KuangBaoPanel.Hide();//隐藏狂暴
            Pao.GetRolePao().HidePaoMenu();
        }

        IEnumerator Fire()
        {
            //释放技能滑到了，确诊需要隐藏炮台选择面板
            if (showStartPlace == true)
            {
                Pao.GetRolePao().HidePaoMenu();
                GameTipsPanel.Show(1, 3, true);
                showStartPlace = false;
            }
     
            // This runs before the runing check, so it repeats on every call, even when a loop is
            // already active.
            Pao.hideBasicInfoAll();

            if (runing)
            {
                yield break;
            }

            runing = true;

            // Each pass waits 0.05 s at its end; any break below leaves the loop at once and falls
            // through to clear runing.
            while (isPressed || autoFire || lockAutoFire)
            {

                if (isPressed)
                {
                    pos = Input.mousePosition;
                }

                // Converted to the default coordinate space; the range check below accepts -10 to
                // 1920 horizontally and -10 to 1080 vertically.
                Vector3 v = PositionUtil.RealPos2Default(pos);

                if (isSpaceFire)
                {
                    v = Vector3.zero;
                }

                if (PositionUtil.InRange(v, new Rect(-10, -10, 1930, 1090)) && User.Role != null)
                {
                    // In lock or warhead mode a press picks a target instead of firing at the
                    // point. The fish under v gets a warhead catch request when a warhead type is
                    // ready, otherwise a lock request.
                    if (User.Role.IsLocked || User.Role.readyDanTouType > 0)
                    {
                        FishBase fish = null;
                        if (isPressed)
                        {
                            fish = FishBase.GetFishByPos(v);
                            if (fish != null)
                            {
                                DebugLog.Info("=========点中的鱼" + fish.id);

                                if (User.Role.readyDanTouType > 0)
                                {
                                    Network.RequestSender.Send_USE_DANTOU_CATCH_FISH_REQUEST(new Network.DanTouCatchFish
                                    {
                                        dantouType = User.Role.readyDanTouType,
                                        fishId = fish.id
                                    });
                                }
                                else
                                {
                                    Network.RequestSender.Send_LOCK_FISH_REQUEST(fish.id);

                                }
                            }
                            else
                            {
                                DebugLog.Info("=========点空了");
                            }
                            // Clearing the press here means one press makes one selection; after
                            // that the loop continues only on the auto-fire flags.
                            isPressed = false;
                        }

                        // Whatever was pressed, shots in these modes aim at the currently locked
                        // fish while it still exists, overriding v.
                        FishBase lockFish = FishBase.GetOne(User.Role.lockFishId);
                        if (lockFish != null)
                        {
                            v = lockFish.GetFishPos();
                        }
                    }


                    // These checks end the loop without firing when the player's seat is missing,
                    // or while a wave, tip, guide, mall, transform window or a boss that cannot be
                    // attacked blocks shooting.
                    GameObject go = Controller.Director.GotUserPit(User.Role.Id);
                    if (go == null)
                    {
                        break;
                    }

                    if (WaterWave.isWaving())
                    {
                        break;
                    }

                    if (UnlockCannonTipsPanel.isShowing())
                    {
                        break;
                    }

                    if (NewbieGuide.isNewbieLocked())
                    {
                        break;
                    }

                    if (Window_Mall.instance != null)
                    {
                        break;
                    }
                    if (Window_BeginnerGuide.needUserClick)
                    {
                        break;
                    }

                    if(Window_MoJingTransform.instance != null){
                        break;
                    }

                    if (JiXieBossPanel.GetOne() != null && !(JiXieBossPanel.GetOne().GetBossCanAttack()))
                    {
                        break;
                    }

                    if(Controller.Director.IsEnergyCannon(User.Role.Id))
                    {
                        bulletPerSec = 10;
                        bulletSoundPerSec = 10;
                    }else{
                        bulletPerSec = 5;
                        bulletSoundPerSec = 5.5f;
                    }

                    // The added 333,333 ticks let a shot go out early. At 5 shots per second the
                    // threshold is 10,000,000 / 5 = 2,000,000, so a shot is sent once 1,666,667
                    // ticks have elapsed; at 10 per second, once 666,667 have.
                    long tickSpan = ServerTime.GetOne().GetLocalTimeTick() - lastTick;
                    tickSpan += 1000000 / 3;//补偿炮弹计算
                    if (tickSpan > 1000 * 1000 * 10 / bulletPerSec)
                    {
                        FireCall();
                        isFireSuccess = go.GetComponent<Pao>().SendFireCMD(v);
                        lastTick = ServerTime.GetOne().GetLocalTimeTick();
                    }

                    // Sounds keep their own clock: at 5.5 per second the gap is about 1,818,182
                    // ticks, so sounds can run at a different rate from shots.
                    if (ServerTime.GetOne().GetLocalTimeTick() - lastSoundTick > 1f * 1000 * 1000 * 10 / bulletSoundPerSec && isFireSuccess)
                    {
                        go.GetComponent<Pao>().FireSound();
                        lastSoundTick = ServerTime.GetOne().GetLocalTimeTick();
                    }

                }
                yield return new WaitForSeconds(0.05f);
            }
            runing = false;
        }

        void FireCall()
        {
            if (GetOutTips.GetOne() != null)
                GetOutTips.GetOne().MarkLastFire();
        }

        void Update()
        {
            if (autoFire || lockAutoFire)
            {
                // Restarts the loop once 1,000,000 ticks pass without a shot, for instance after a
                // blocking state ended it; while a loop is running, the runing guard makes the
                // call return early.
                if (ServerTime.GetOne().GetLocalTimeTick() - lastTick > 1000 * 1000)
                {
                    StartCoroutine(Fire());
                }
                
            }
        }

        public static void SetAutoFire(bool isAutoFire = false)
        {
            if (MousePos.GetOne())
            {
                // Auto-fire started here aims at the fixed space-fire point until a mouse press
                // clears isSpaceFire.
                MousePos.GetOne().isSpaceFire = true;
            }
            MousePos.autoFire = isAutoFire;
        }

        public static void SetLockAutoFire(bool isAutoFire = false)
        {
            MousePos.lockAutoFire = isAutoFire;
        }
    }

	
}
