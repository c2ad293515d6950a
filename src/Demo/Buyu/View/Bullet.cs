using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Common.Model;

namespace Demo.Buyu.View
{
    /// <summary>
    /// 子弹: 从炮台位置沿开炮角度飞行, 碰到屏幕边反弹, 打中鱼时鱼闪红并消失.
    /// 本机玩家的子弹打中鱼时向服务器报告 (271), 是否捕获由服务器决定 (219); 爬塔里交给
    /// 爬塔的 Director 判定.
    /// 坐标是鱼所在的屏幕坐标 (0..1920, 0..1080), 角度是本地弧度, 与 Pao.getHuduByPos 一致.
    /// </summary>
    public class Bullet : MonoBehaviour
    {
        /// <summary>
        /// 场上所有子弹. 键是本地序号, 不是协议里的子弹ID (别人的子弹ID可能与自己的重复).
        /// </summary>
        public static Dictionary<int, Bullet> bulletMap = new Dictionary<int, Bullet>();

        public const float Speed = 1200f;          //每秒移动的距离
        public const float Radius = 20f;           //子弹碰撞半径
        public const float LifeTime = 12f;         //一直打不中鱼时的存活秒数
        public const float ScreenWidth = 1920f;
        public const float ScreenHeight = 1080f;

        private const int half_screen_h = 540;
        private const int quarter_screen_w = 480;
        private const float searchHalfSize = 100f;  //找候选鱼时子弹周围的范围

        private static int seq = 0;
        private static int localBulletId = 0;

        public int id;              //协议里的子弹ID
        public uint ownerId;        //开炮的玩家
        public float hudu;          //当前飞行方向(弧度)
        public long fireTime;       //开炮时间(tick)

        private int key;
        private Vector3 pos;
        private Vector3 velocity;
        private float life;
        private bool dead = false;
        private bool isSelf = false;

        public static float GetSpeed()
        {
            return Speed;
        }

        /// <summary>
        /// 发射一颗子弹并返回它的子弹ID. 本机玩家在捕鱼里的子弹由这里分配新ID (id 参数只是占位),
        /// 其他玩家的子弹以及爬塔里的子弹用传入的 id.
        /// </summary>
        public static int Create(int id, uint ownerId, float hudu, long time)
        {
            bool isPaTa = Game.GetOne().isPlayingPaTa();
            bool isSelf = UserInfo.Role != null && ownerId == UserInfo.Role.Id;
            int bulletId = id;
            if (isSelf && !isPaTa)
            {
                localBulletId++;
                bulletId = localBulletId;
            }

            Vector3 startPos;
            string bulletName;
            GetOwnerCannon(ownerId, isPaTa, hudu, out startPos, out bulletName);

            string root = isPaTa ? "UI Root/Resolution/PaTa" : "UI Root/Resolution";
            GameObject parent = GOManager.getOne().Get(root + "/3DGameObject/Water", "", true);

            GameObject go = null;
            GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_PaoPrefab_Bullet_WITH_ID, bulletName) as GameObject;
            if (prefab != null)
            {
                go = Object.Instantiate(prefab) as GameObject;
            }
            if (go == null)
            {
                go = new GameObject();
            }
            if (parent != null)
            {
                go.transform.parent = parent.transform;
            }
            go.transform.localScale = Vector3.one;

            Bullet bullet = go.GetComponent<Bullet>();
            if (bullet == null)
            {
                bullet = go.AddComponent<Bullet>();
            }
            seq++;
            bullet.key = seq;
            bullet.id = bulletId;
            bullet.ownerId = ownerId;
            bullet.fireTime = time;
            bullet.isSelf = isSelf && !isPaTa;
            bullet.dead = false;
            bullet.life = 0f;
            bullet.pos = startPos;
            bullet.SetDirection(hudu);
            go.name = "bullet_" + ownerId + "_" + bulletId;

            // 别人的子弹到达时已经飞了一小段, 最多追 0.3 秒.
            long now = isPaTa ? System.DateTime.Now.Ticks : ServerTime.GetOne().GetServerTimeTick();
            float passed = (now - time) / 10000000f;
            if (passed > 0f)
            {
                bullet.Move(Mathf.Min(passed, 0.3f));
            }
            bullet.ApplyTransform();

            bulletMap[bullet.key] = bullet;
            return bulletId;
        }

        /// <summary>
        /// 开炮玩家的炮口位置和子弹外观, 并让炮台播放开火动画.
        /// </summary>
        private static void GetOwnerCannon(uint ownerId, bool isPaTa, float hudu, out Vector3 startPos, out string bulletName)
        {
            startPos = new Vector3(ScreenWidth / 2, 0, 0);
            bulletName = "1_1";
            if (isPaTa)
            {
                Demo.PaTa.View.Pao paTaPao = Demo.PaTa.View.Pao.Instance;
                if (paTaPao != null)
                {
                    startPos = new Vector3(paTaPao.PitX, paTaPao.PitY, 0);
                    bulletName = paTaPao.GetCurrentBulletName();
                    paTaPao.Fire(hudu);
                }
                return;
            }
            Pao pao = Pao.GetUserPao(ownerId);
            if (pao != null)
            {
                startPos = new Vector3(pao.PitX, pao.PitY, 0);
                bulletName = pao.GetCurrentBulletName();
                pao.Fire(hudu);
            }
        }

        public static void ClearAll()
        {
            foreach (Bullet bullet in new List<Bullet>(bulletMap.Values))
            {
                bullet.Remove();
            }
            bulletMap.Clear();
        }

        public static void KillByOwnerId(uint ownerId)
        {
            foreach (Bullet bullet in new List<Bullet>(bulletMap.Values))
            {
                if (bullet.ownerId == ownerId)
                {
                    bullet.Remove();
                }
            }
        }

        /// <summary>
        /// 子弹在 pos 处打中的鱼: 只看 pos 周围格子里登记的鱼 (FishBase.g_fishQuYuMap), 用鱼的
        /// 旋转碰撞框与半径 Radius 的圆相交判断. lockFishId 不是 -1 时只认这条鱼. 没打中返回 null.
        /// </summary>
        public static FishBase HitTest(Vector3 pos, int lockFishId)
        {
            List<int> cells = new List<int>();
            int col0 = Mathf.Clamp((int)Mathf.Floor((pos.x - searchHalfSize) / quarter_screen_w), 0, 3);
            int col1 = Mathf.Clamp((int)Mathf.Floor((pos.x + searchHalfSize) / quarter_screen_w), 0, 3);
            int row0 = Mathf.Clamp((int)Mathf.Floor((pos.y - searchHalfSize) / half_screen_h), 0, 1);
            int row1 = Mathf.Clamp((int)Mathf.Floor((pos.y + searchHalfSize) / half_screen_h), 0, 1);
            for (int row = row0; row <= row1; row++)
            {
                for (int col = col0; col <= col1; col++)
                {
                    cells.Add(row * 4 + col + 1);
                }
            }

            foreach (int cell in cells)
            {
                foreach (FishBase fish in FishBase.g_fishQuYuMap[cell].Values)
                {
                    if (fish == null || fish.m_dead)
                    {
                        continue;
                    }
                    if (lockFishId != -1 && fish.id != lockFishId)
                    {
                        continue;
                    }
                    if (IsHit(fish, pos))
                    {
                        return fish;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 一颗在 pos 的子弹是否碰到这条鱼.
        /// </summary>
        public static bool IsHit(FishBase fish, Vector3 pos)
        {
            Vector3 fishPos = fish.GetFishPos();
            // The path heading is in server space; one seat flip mirrors the box on screen.
            float rotation = fish.getFishRotation();
            if (PositionUtil.GetTransformX() != PositionUtil.GetTransformY())
            {
                rotation = -rotation;
            }
            return CalcUtil.ComputeCollision(fishPos.x, fishPos.y, fish.getFishWidth(), fish.getFishHeight(),
                rotation, pos.x, pos.y, Radius);
        }

        private void SetDirection(float h)
        {
            hudu = h;
            velocity = new Vector3(Mathf.Cos(h) * Speed, Mathf.Sin(h) * Speed, 0);
        }

        /// <summary>
        /// 走 dt 秒, 碰到屏幕边反弹.
        /// </summary>
        private void Move(float dt)
        {
            pos += velocity * dt;
            bool turned = false;
            if (pos.x < 0)
            {
                pos.x = -pos.x;
                velocity.x = -velocity.x;
                turned = true;
            }
            else if (pos.x > ScreenWidth)
            {
                pos.x = 2 * ScreenWidth - pos.x;
                velocity.x = -velocity.x;
                turned = true;
            }
            if (pos.y < 0)
            {
                pos.y = -pos.y;
                velocity.y = -velocity.y;
                turned = true;
            }
            else if (pos.y > ScreenHeight)
            {
                pos.y = 2 * ScreenHeight - pos.y;
                velocity.y = -velocity.y;
                turned = true;
            }
            if (turned)
            {
                hudu = Mathf.Atan2(velocity.y, velocity.x);
            }
        }

        private void ApplyTransform()
        {
            transform.localPosition = pos;
            transform.localEulerAngles = new Vector3(0, 0, hudu * Mathf.Rad2Deg);
        }

        /// <summary>
        /// 锁定中的玩家: 子弹飞向锁定的鱼, 只打这条鱼. 其他情况返回 -1.
        /// </summary>
        private int GetLockFishId()
        {
            if (Game.GetOne().isPlayingPaTa())
            {
                return -1;
            }
            User owner = User.GetInstance(ownerId, false);
            if (owner != null && owner.IsLocked && owner.lockFishId != -1 && FishBase.GetOne(owner.lockFishId) != null)
            {
                return owner.lockFishId;
            }
            return -1;
        }

        void Update()
        {
            if (dead)
            {
                return;
            }
            float dt = Time.deltaTime;
            life += dt;
            if (life > LifeTime)
            {
                Remove();
                return;
            }

            int lockFishId = GetLockFishId();
            if (lockFishId != -1)
            {
                Vector3 target = FishBase.GetOne(lockFishId).GetFishPos();
                SetDirection(Mathf.Atan2(target.y - pos.y, target.x - pos.x));
            }
            Move(dt);
            ApplyTransform();

            FishBase fish = HitTest(pos, lockFishId);
            if (fish != null)
            {
                OnHitFish(fish);
            }
        }

        private void OnHitFish(FishBase fish)
        {
            fish.OnAttacked();
            fish.animateAttacked();
            if (Game.GetOne().isPlayingPaTa())
            {
                // 爬塔没有服务器判定, 由爬塔自己决定是否打死.
                if (Demo.PaTa.View.Director.Instance != null)
                {
                    Demo.PaTa.View.Director.Instance.OnBulletHitFish(fish);
                }
            }
            else if (isSelf && fish.id != -1)
            {
                RequestSender.Send_FISH_COLLISION_REQUEST(id, fish.id);
            }
            Remove();
        }

        private void Remove()
        {
            dead = true;
            bulletMap.Remove(key);
            if (this != null && gameObject != null)
            {
                Object.Destroy(gameObject);
            }
        }

        void OnDestroy()
        {
            bulletMap.Remove(key);
        }
    }
}
