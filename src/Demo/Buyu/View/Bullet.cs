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
    /// Bullet: flies from the cannon along the firing angle, bounces off the screen edges, and
    /// on hitting a fish the fish flashes red and the bullet goes. A local player's hit is
    /// reported to the server (271), which decides the catch (219); in tower climb the tower's
    /// Director decides. Positions are the fish's screen coordinates (0..1920, 0..1080); angles
    /// are local radians, as in Pao.getHuduByPos.
    /// </summary>
    public class Bullet : MonoBehaviour
    {
        /// <summary>
        /// All bullets in play. The key is a local sequence number, not the protocol bullet ID
        /// (another player's bullet IDs may repeat one's own).
        /// </summary>
        public static Dictionary<int, Bullet> bulletMap = new Dictionary<int, Bullet>();

        public const float Speed = 1200f;          //distance moved per second
        public const float Radius = 20f;           //bullet hit radius
        public const float LifeTime = 12f;         //seconds a bullet lives if it hits no fish
        public const float ScreenWidth = 1920f;
        public const float ScreenHeight = 1080f;

        private const int half_screen_h = 540;
        private const int quarter_screen_w = 480;
        private const float searchHalfSize = 100f;  //range around the bullet to look for fish

        private static int seq = 0;
        private static int localBulletId = 0;

        public int id;              //protocol bullet ID
        public uint ownerId;        //player who fired
        public float hudu;          //current heading (radians)
        public long fireTime;       //fire time (ticks)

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
        /// Fires a bullet and returns its bullet ID. A local player's bullet in fishing gets a new
        /// ID here (the id argument is only a placeholder); other players' bullets and tower climb
        /// bullets use the id passed in.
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

            // Another player's bullet has flown a bit on arrival; catch up 0.3 s at most.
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
        /// Muzzle position and bullet look of the firing player; also plays the cannon's fire
        /// animation.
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
        /// The fish a bullet at pos hits: only fish listed in the cells around pos
        /// (FishBase.g_fishQuYuMap), tested by the fish's rotated box against a circle of Radius.
        /// When lockFishId is not -1 only that fish counts. Returns null on a miss.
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
        /// Whether a bullet at pos touches this fish.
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
        /// Moves dt seconds, bouncing off the screen edges.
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
        /// For a player who is locked on, the bullet flies at the locked fish and hits only it.
        /// Otherwise returns -1.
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
                // Tower climb has no server check; it decides the kill itself.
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
