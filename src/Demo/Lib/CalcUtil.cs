using System;
using UnityEngine;

namespace Demo.Lib
{
    /// <summary>
    /// Version numbers, the id card check, hit tests and chances.
    /// </summary>
    public class CalcUtil
    {
        /// <summary>
        /// The big version as the server compares it: Define.localVersionInfo without the dot
        /// ("1.50" gives 150).
        /// </summary>
        public static short GetServerVersion()
        {
            return short.Parse(Define.localVersionInfo.Replace(".", string.Empty));
        }

        /// <summary>
        /// The little version (Define.localVersion_little, "5" gives 5).
        /// </summary>
        public static short GetServerVersionLittle()
        {
            return short.Parse(Define.localVersion_little);
        }

        /// <summary>
        /// Both in one number: big * 1000 + little (1.50 / 5 gives 150005).
        /// </summary>
        public static int GetClientVersionFull()
        {
            return GetServerVersion() * 1000 + GetServerVersionLittle();
        }

        /// <summary>
        /// An 18-digit id card number: region and birth date well formed, and the check digit
        /// (ISO 7064 mod 11-2) right.
        /// </summary>
        public static bool CheckIDCard18(string id)
        {
            if (string.IsNullOrEmpty(id) || id.Length != 18)
            {
                return false;
            }
            long n;
            if (!long.TryParse(id.Substring(0, 17), out n) || n < Math.Pow(10, 16))
            {
                return false;
            }
            char last = char.ToUpperInvariant(id[17]);
            if (!(char.IsDigit(last) || last == 'X'))
            {
                return false;
            }
            DateTime birth;
            string birthText = id.Substring(6, 4) + "-" + id.Substring(10, 2) + "-" + id.Substring(12, 2);
            if (!DateTime.TryParse(birthText, out birth))
            {
                return false;
            }
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            char[] checks = { '1', '0', 'X', '9', '8', '7', '6', '5', '4', '3', '2' };
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                sum += (id[i] - '0') * weights[i];
            }
            return checks[sum % 11] == last;
        }

        /// <summary>
        /// Whether a circle (cx, cy, radius) touches a rectangle of width x height centred at
        /// (rx, ry) and turned by rotation degrees (a fish's heading).
        /// </summary>
        public static bool ComputeCollision(float rx, float ry, float width, float height, float rotation, float cx, float cy, float radius)
        {
            // the circle's centre in the rectangle's own frame
            float dx = cx - rx;
            float dy = cy - ry;
            float rad = -rotation * Mathf.Deg2Rad;
            float cos = Mathf.Cos(rad);
            float sin = Mathf.Sin(rad);
            float lx = dx * cos - dy * sin;
            float ly = dx * sin + dy * cos;
            float halfW = width / 2f;
            float halfH = height / 2f;
            float nearX = Mathf.Clamp(lx, -halfW, halfW);
            float nearY = Mathf.Clamp(ly, -halfH, halfH);
            float ex = lx - nearX;
            float ey = ly - nearY;
            return ex * ex + ey * ey <= radius * radius;
        }

        /// <summary>
        /// Size factor for depth z: nearScale at z 0 going linearly to farScale at z maxDeep
        /// (held beyond both ends).
        /// </summary>
        public static float ScaleSizeByZDeep(float z, float nearScale, float farScale, float maxDeep)
        {
            if (maxDeep <= 0)
            {
                return nearScale;
            }
            float t = Mathf.Clamp(z / maxDeep, 0f, 1f);
            return nearScale + (farScale - nearScale) * t;
        }

        /// <summary>
        /// True with the given chance in percent.
        /// </summary>
        public static bool isRandomDo(int percent)
        {
            return UnityEngine.Random.Range(0, 100) < percent;
        }
    }
}
