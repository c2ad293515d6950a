// Stand-in for the NGUI UI toolkit's NGUITools helpers: the UI sound volume (0 to 1), kept in the
// player prefs under "Sound" as the toolkit does.
using UnityEngine;

public static class NGUITools
{
    static bool mLoaded = false;
    static float mGlobalVolume = 1f;

    public static float soundVolume
    {
        get
        {
            if (!mLoaded)
            {
                mLoaded = true;
                mGlobalVolume = PlayerPrefs.GetFloat("Sound", 1f);
            }
            return mGlobalVolume;
        }
        set
        {
            mLoaded = true;
            if (mGlobalVolume == value) return;
            mGlobalVolume = value;
            PlayerPrefs.SetFloat("Sound", value);
        }
    }
}
