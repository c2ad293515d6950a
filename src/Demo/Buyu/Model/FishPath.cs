using System;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Buyu.Model
{
    /// <summary>
    /// 鱼的轨迹表. 每条轨迹是每隔 PointInterval 秒一个的点 (服务器坐标 0..1920 x 0..1080, 从屏幕
    /// 外进来再出去), rotation 是那一点的朝向(度). 鱼在出发 t 秒后位于第 (int)(t / PointInterval)
    /// 个点 (FishBase.Start / GetFishCalcPos), 服务器按同一个轨迹号计算.
    /// 轨迹由轨迹号确定地生成, 同一个号在客户端和服务器上总是同一条轨迹.
    /// </summary>
    public class FishPath
    {
        /// <summary>
        /// 相邻两点之间的秒数.
        /// </summary>
        public const float PointInterval = 0.065f;

        public const float ScreenWidth = 1920f;
        public const float ScreenHeight = 1080f;

        /// <summary>
        /// 轨迹起点和终点在屏幕外的距离.
        /// </summary>
        public const float Margin = 300f;

        /// <summary>
        /// 进房间时预先生成的轨迹号: 小鱼 101-130, 中鱼 201-230, 大鱼 301-330, boss 401-410,
        /// 机械boss 的小怪 451-462, 神灯/召唤 601-630.
        /// </summary>
        private static readonly int[][] PreloadRanges = new int[][]
        {
            new int[] { 101, 130 },
            new int[] { 201, 230 },
            new int[] { 301, 330 },
            new int[] { 401, 410 },
            new int[] { 451, 462 },
            new int[] { 601, 630 },
        };

        private static Dictionary<int, List<FishPathPoint>> pathMap = new Dictionary<int, List<FishPathPoint>>();
        private static bool loaded = false;

        /// <summary>
        /// 生成轨迹表; 已经生成过就不再生成.
        /// </summary>
        public static void LoadPathData()
        {
            if (loaded)
            {
                return;
            }
            lock (pathMap)
            {
                foreach (int[] range in PreloadRanges)
                {
                    for (int id = range[0]; id <= range[1]; id++)
                    {
                        if (!pathMap.ContainsKey(id))
                        {
                            pathMap[id] = BuildPath(id);
                        }
                    }
                }
                loaded = true;
            }
        }

        /// <summary>
        /// 按轨迹号取轨迹; 表里没有的号当场生成并记下.
        /// </summary>
        public static List<FishPathPoint> getPath(int pathId)
        {
            lock (pathMap)
            {
                List<FishPathPoint> path;
                if (!pathMap.TryGetValue(pathId, out path))
                {
                    path = BuildPath(pathId);
                    pathMap[pathId] = path;
                }
                return path;
            }
        }

        /// <summary>
        /// 出发 seconds 秒后所在点的下标 (与 FishBase 的换算相同).
        /// </summary>
        public static int GetPointIndex(double seconds)
        {
            return (int)(seconds / PointInterval);
        }

        /// <summary>
        /// 轨迹号的百位决定速度 (小鱼快, boss 慢), 个位决定形状: 0/5 直线, 1/6 正弦, 2/7 弧线,
        /// 3/8 斜线, 4/9 S 形; 十位的奇偶决定从左往右还是从右往左. 起点和终点的高度由轨迹号
        /// 做种子的随机数确定.
        /// </summary>
        public static List<FishPathPoint> BuildPath(int pathId)
        {
            System.Random random = new System.Random(pathId);
            float speed = GetSpeed(pathId);
            int shape = Math.Abs(pathId) % 5;
            bool leftToRight = (Math.Abs(pathId) / 10) % 2 == 0;

            float startX = leftToRight ? -Margin : ScreenWidth + Margin;
            float endX = leftToRight ? ScreenWidth + Margin : -Margin;
            float startY = 150f + (float)random.NextDouble() * (ScreenHeight - 300f);
            float endY = startY;
            float amplitude = 80f + (float)random.NextDouble() * 120f;
            float waves = 1f + (float)random.NextDouble() * 2f;
            if (shape == 3)
            {
                endY = 150f + (float)random.NextDouble() * (ScreenHeight - 300f);
                if (Math.Abs(endY - startY) < 300f)
                {
                    endY = startY > ScreenHeight / 2 ? startY - 400f : startY + 400f;
                }
            }

            // 先密集采样曲线, 再按弧长每 speed * PointInterval 取一个点, 这样速度均匀.
            const int samples = 2000;
            List<Vector3> dense = new List<Vector3>(samples + 1);
            for (int i = 0; i <= samples; i++)
            {
                float t = (float)i / samples;
                float x = startX + (endX - startX) * t;
                float y = startY + (endY - startY) * t;
                if (shape == 1)
                {
                    y += amplitude * Mathf.Sin(t * waves * 2f * Mathf.PI);
                }
                else if (shape == 2)
                {
                    float bend = startY > ScreenHeight / 2 ? -1f : 1f;
                    y += bend * amplitude * 2f * 4f * t * (1f - t);
                }
                else if (shape == 4)
                {
                    y += amplitude * Mathf.Sin(t * 2f * Mathf.PI) * (1f - Mathf.Abs(2f * t - 1f));
                }
                dense.Add(new Vector3(x, y, 0));
            }

            float step = speed * PointInterval;
            List<Vector3> points = new List<Vector3>();
            points.Add(dense[0]);
            float carried = 0f;
            for (int i = 1; i < dense.Count; i++)
            {
                Vector3 a = dense[i - 1];
                Vector3 b = dense[i];
                float segment = Vector3.Distance(a, b);
                float along = step - carried;
                while (along <= segment)
                {
                    float k = along / segment;
                    points.Add(new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, 0));
                    along += step;
                }
                carried = segment - (along - step);
            }

            List<FishPathPoint> path = new List<FishPathPoint>(points.Count);
            for (int i = 0; i < points.Count; i++)
            {
                Vector3 from = points[i > 0 ? i - 1 : 0];
                Vector3 to = points[i > 0 ? i : Math.Min(1, points.Count - 1)];
                FishPathPoint point = new FishPathPoint();
                point.pos = points[i];
                point.rotation = Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
                path.Add(point);
            }
            return path;
        }

        /// <summary>
        /// 每秒移动的距离.
        /// </summary>
        public static float GetSpeed(int pathId)
        {
            switch (Math.Abs(pathId) / 100)
            {
                case 1: return 160f;
                case 2: return 130f;
                case 3: return 110f;
                case 4: return 80f;
                default: return 120f;
            }
        }
    }
}
