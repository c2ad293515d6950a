/*
 * Static helpers for a Unity client: re-encoding strings through GB2312 and UTF-8, decoding
 * received byte buffers, an immediate-mode GUI button that reports being held, point-in-rectangle
 * and mouse-to-GUI coordinate conversion, and Unix-second timestamps. The button overloads share
 * one static press flag, so only one hold is tracked at a time across all callers. The string
 * conversions catch encoding failures and return a fallback value instead of throwing.
 */
using UnityEngine;
using System.Text;
using System;

namespace Demo
{
    public class Helper
    {
        /// <summary>
        ///  GB2312转UTF-8
        /// </summary>
        public static string GB2312ToUTF8(string str) {
            // Any failure, such as GB2312 not being available on the runtime, yields an empty
            // string.
            try
            {
                Encoding utf8 = Encoding.UTF8;
                Encoding gb2312 = Encoding.GetEncoding("GB2312");
                byte[] gb = gb2312.GetBytes(str);
                byte[] utf = Encoding.Convert(gb2312, utf8, gb);

                // The char buffer is sized from the UTF-8 byte count before decoding.
                char[] utfc = new char[utf8.GetCharCount(utf, 0, utf.Length)];
                utf8.GetChars(utf, 0, utf.Length, utfc, 0);

                string result = new string(utfc);
                return result;
            }
            catch { return string.Empty; }
        }

        /// <summary>
        ///  UTF-8转GB2312
        /// </summary>
        public static string UTF8ToGB2312(string str) {
            try
            {
                Encoding utf8 = Encoding.GetEncoding(65001);
                Encoding gb2312 = Encoding.GetEncoding("gb2312");
                byte[] gb = utf8.GetBytes(str);
                byte[] utf = Encoding.Convert(utf8, gb2312, gb);
                string result = gb2312.GetString(utf);
                return result;
            }
            catch
            {
                // Unlike GB2312ToUTF8, failure here returns null, so callers must check for it.
                return null;
            }

        }

        public static string BytesToUTF8(byte[] data) {
            // Empty input returns early without looking up the GB2312 encoding.
            if(data.Length == 0) {
                return string.Empty;
            }
            string gbResult = Encoding.GetEncoding("gb2312").GetString(data);
            string utf8Result = GB2312ToUTF8(gbResult);

            return utf8Result;
        }

        public static bool isPress = false;

        /// <summary>
        /// 重复按钮
        /// </summary>
        public static bool RepeatButton(Rect btnRect, string name, string style) {
            return RepeatButton(btnRect, name, style, 0, 0);
        }

        /// <summary>
        /// 重复按钮
        /// </summary>
        /// <param name="offsetX">x轴偏移量</param>
        /// <param name="offsetY">y轴偏移量</param>
        public static bool RepeatButton(Rect btnRect, string name, string style, int offsetX, int offsetY)
        {
            GUI.Button(btnRect, name, style);
            // isPress is static: a press begun on one button stays true for every RepeatButton
            // call until the left button is released anywhere.
            if (!isPress)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    float x = Input.mousePosition.x;
                    // Input.mousePosition starts at the bottom left while GUI rects start at the
                    // top left, so y is flipped; on a 600-pixel-high screen a mouse y of 100
                    // becomes 500.
                    float y = Screen.height - Input.mousePosition.y;
                    // The offsets shift the rect before testing, and the strict comparisons
                    // exclude clicks exactly on its edge.
                    if (x < offsetX + btnRect.x + btnRect.width && x > offsetX + btnRect.x
                        && y < offsetY + btnRect.y + btnRect.height && y > offsetY + btnRect.y)
                    {
                        isPress = true;
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    isPress = false;
                }
            }

            return isPress;
        }

        /// <summary>
        /// 检测点是否在矩形内
        /// </summary>
        public static bool IsInRect(Vector2 p, Rect rect)
        {
            return p.x > rect.x && p.y > rect.y && p.x < rect.x + rect.width && p.y < rect.y + rect.height;
        }

        /// <summary>
        /// 将鼠标坐标转换为屏幕坐标
        /// </summary>
        public static Vector2 MousePos2ScreenPos(Vector2 mousePos)
        {
            mousePos.y = Screen.height - mousePos.y;
            return mousePos;
        }

        public static string getJson(byte[] recv, int length)
        {
            // Only the first length - 1 bytes are decoded; with length 5, bytes 0 to 3 are read.
            string result = Encoding.GetEncoding("gb2312").GetString(recv, 0, length - 1);
            return result;
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        public static long GetTimeStamp()
        {
            // Convert.ToInt64 rounds fractional seconds to a whole number.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
        }

        /// <summary>
        /// 时间戳转为C#格式时间
        /// </summary>
        /// <param name="timeStamp">Unix时间戳格式</param>
        /// <returns>C#格式时间</returns>
        public static DateTime GetTimeByStamp(long timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // One second is 10,000,000 ticks of 100 nanoseconds, so a stamp of 60 gives the epoch,
            // shifted to local time, plus one minute.
            long lTime = timeStamp * 10000000;
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }
    }
}
