using System.Globalization;
using UnityEngine;

namespace Demo.Lib
{
    public class ColorUtil
    {
        /// <summary>
        /// A colour from hex "RRGGBB" or "RRGGBBAA" (alpha 1 when left out). Text that is not
        /// hex gives white.
        /// </summary>
        public static Color GetColorByString(string hex)
        {
            if (hex == null)
            {
                return Color.white;
            }
            hex = hex.Trim().TrimStart('#');
            uint value;
            if ((hex.Length != 6 && hex.Length != 8)
                || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return Color.white;
            }
            if (hex.Length == 6)
            {
                value = (value << 8) | 0xFF;
            }
            return new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f,
                ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
        }
    }
}
