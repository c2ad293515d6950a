using System;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Buyu.Model
{
    /// <summary>
    /// Table of fish paths. Each path is one point every PointInterval seconds (server
    /// coordinates 0..1920 x 0..1080, coming in from off screen and going out again), and
    /// rotation is the heading at that point (degrees). t seconds after starting, a fish is at
    /// point (int)(t / PointInterval) (FishBase.Start / GetFishCalcPos); the server computes it
    /// from the same path id. A path is built deterministically from its id, so one id is always
    /// the same path on client and server.
    /// </summary>
    public class FishPath
    {
        /// <summary>
        /// Seconds between two neighbouring points.
        /// </summary>
        public const float PointInterval = 0.065f;

        public const float ScreenWidth = 1920f;
        public const float ScreenHeight = 1080f;

        /// <summary>
        /// How far off screen a path starts and ends.
        /// </summary>
        public const float Margin = 300f;

        /// <summary>
        /// Path ids built ahead on entering a room: small fish 101-130, medium 201-230, big
        /// 301-330, boss 401-410, mechanical boss minions 451-462, magic lamp/summon 601-630.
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
        /// Builds the path table; does nothing if it is already built.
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
        /// Gets a path by id; an id not in the table is built on the spot and stored.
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
        /// Index of the point reached seconds after starting (same reckoning as FishBase).
        /// </summary>
        public static int GetPointIndex(double seconds)
        {
            return (int)(seconds / PointInterval);
        }

        /// <summary>
        /// The hundreds digit of the id sets the speed (small fish fast, boss slow), the units
        /// digit the shape: 0/5 straight, 1/6 sine, 2/7 arc, 3/8 slant, 4/9 S curve; the tens
        /// digit, even or odd, sets left to right or right to left. Start and end heights come from
        /// a random seeded with the id.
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

            // Sample the curve densely, then take a point every speed * PointInterval of arc
            // length, so the speed is even.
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
        /// Distance moved per second.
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
