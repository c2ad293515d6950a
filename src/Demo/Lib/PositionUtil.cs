using System;
using UnityEngine;

namespace Demo.Lib
{
    /// <summary>
    /// Positions and angles between the screen, the 1920x1080 design space and the fishing
    /// table. The server sees the table from seat 0; a player in another seat sees it flipped
    /// (seats 2 and 3 along x, seats 1 and 2 along y) so that his own cannon is at the bottom.
    /// Angles are in radians (hudu).
    /// </summary>
    public class PositionUtil
    {
        public const float DefaultWidth = Define.UIWidth;
        public const float DefaultHeight = Define.UIHeight;

        private static bool transformX = false;
        private static bool transformY = false;

        public static void SetTransformX(bool flip)
        {
            transformX = flip;
        }

        public static void SetTransformY(bool flip)
        {
            transformY = flip;
        }

        public static bool GetTransformX()
        {
            return transformX;
        }

        public static bool GetTransformY()
        {
            return transformY;
        }

        /// <summary>
        /// A table position (fish paths are in the 1920x1080 server space, origin bottom left)
        /// between the server's view and the player's: x becomes 1920 - x when the view is
        /// flipped along x, y becomes 1080 - y when flipped along y. The flip is its own inverse,
        /// so it converts both ways.
        /// </summary>
        public static Vector3 PositionTransform(Vector3 pos)
        {
            if (transformX)
            {
                pos.x = DefaultWidth - pos.x;
            }
            if (transformY)
            {
                pos.y = DefaultHeight - pos.y;
            }
            return pos;
        }

        /// <summary>
        /// A rotation as the server sends it, in radians (kept as it is; the seat flip is
        /// HuduTransform2Local).
        /// </summary>
        public static float RotationServer2Local(float rotation)
        {
            return rotation;
        }

        /// <summary>
        /// An angle (radians) between the server's view and the player's: π - h when the view is
        /// flipped along x, -h when flipped along y. Its own inverse, so it converts both ways.
        /// </summary>
        public static float HuduTransform2Local(float hudu)
        {
            if (transformX)
            {
                hudu = (float)Math.PI - hudu;
            }
            if (transformY)
            {
                hudu = -hudu;
            }
            return hudu;
        }

        /// <summary>
        /// Degrees to radians.
        /// </summary>
        public static float Jiaodu2Hudu(float jiaodu)
        {
            return jiaodu * (float)Math.PI / 180f;
        }

        /// <summary>
        /// A screen position (pixels, origin bottom left) in the 1920x1080 design space.
        /// </summary>
        public static Vector3 RealPos2Default(Vector3 realPos)
        {
            float w = Screen.width > 0 ? Screen.width : DefaultWidth;
            float h = Screen.height > 0 ? Screen.height : DefaultHeight;
            return new Vector3(realPos.x * DefaultWidth / w, realPos.y * DefaultHeight / h, realPos.z);
        }

        public static bool InRange(Vector3 pos, Rect rect)
        {
            return pos.x >= rect.xMin && pos.x <= rect.xMax && pos.y >= rect.yMin && pos.y <= rect.yMax;
        }

        /// <summary>
        /// Fits the design space into the screen: on a screen narrower than 16:9 the UI root
        /// ("UI Root/Resolution") is scaled down so the full width shows.
        /// </summary>
        public static void SetResolution()
        {
            GameObject root = GameObject.Find(Define.UIROOT_PATH);
            if (root == null || Screen.width <= 0 || Screen.height <= 0)
            {
                return;
            }
            float aspect = (float)Screen.width / Screen.height;
            float design = DefaultWidth / DefaultHeight;
            float scale = aspect < design ? aspect / design : 1f;
            root.transform.localScale = new Vector3(scale, scale, scale);
        }
    }
}
