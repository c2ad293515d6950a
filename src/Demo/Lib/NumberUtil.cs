namespace Demo.Lib
{
    public class NumberUtil
    {
        /// <summary>
        /// A count for a label: as it is below 10000, in "万" (ten thousands) from 10000 and in "亿"
        /// (hundred millions) from 100000000, with up to two decimals ("123456" gives "12.35万").
        /// </summary>
        public static string ToWan(long num)
        {
            long abs = num < 0 ? -num : num;
            if (abs >= 100000000L)
            {
                return TrimZeros((num / 100000000.0).ToString("0.00")) + "亿";
            }
            if (abs >= 10000L)
            {
                return TrimZeros((num / 10000.0).ToString("0.00")) + "万";
            }
            return num.ToString();
        }

        private static string TrimZeros(string text)
        {
            if (text.Contains("."))
            {
                text = text.TrimEnd('0').TrimEnd('.');
            }
            return text;
        }
    }
}
