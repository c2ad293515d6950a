namespace Demo.Lib
{
    public class StrUtil
    {
        /// <summary>
        /// The version shown in the hall: "V" + big.little version, then the gateway's tag when
        /// it sent one.
        /// </summary>
        public static string GetVersionText()
        {
            string text = "V" + Define.localVersionInfo + "." + Define.localVersion_little;
            if (!string.IsNullOrEmpty(Define.gatewayTag))
            {
                text += " " + Define.gatewayTag;
            }
            return text;
        }

        /// <summary>
        /// The text in the player's language. The game ships Chinese texts only and no
        /// translation table, so the text comes back as given.
        /// </summary>
        public static string GetText(string text)
        {
            return text;
        }
    }
}
