// Stand-in for the NGUI UI toolkit's Localization: the selected language, kept in the player prefs
// under "Language" as the toolkit does. The toolkit reads its known languages from a localization
// table among the game's resources; this build has no such table, so none are known (null).
using UnityEngine;

public static class Localization
{
    static string mLanguage;
    static string[] mLanguages = null;

    public static string[] knownLanguages { get { return mLanguages; } }

    public static string language
    {
        get
        {
            if (string.IsNullOrEmpty(mLanguage)) mLanguage = PlayerPrefs.GetString("Language", "English");
            return mLanguage;
        }
        set
        {
            if (mLanguage == value) return;
            mLanguage = value;
            PlayerPrefs.SetString("Language", value);
        }
    }
}
