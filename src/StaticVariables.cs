/*
 * Keeps game settings and progress in PlayerPrefs behind static properties. Each property reads
 * its key with a fallback default and writes straight back, so values survive between sessions.
 * Alongside these are plain static fields for reference unlock strings, the scene to load, and the
 * level numbers assigned to each weapon category.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour {

    // Custom declarations
    private static string _sGunType = "GunTypeA";
    private static string _sTotalCoins = "TotalCoinsA";
    private static string _sSelectedGun_Sniper = "SelectedGun_SniperA";
    private static string _sSelectedGun_Assault = "SelectedGun_AssaultA";
    private static string _sSelectedLevel = "SelectedLevelA";
    private static string _sUnlockedLevels = "UnlockedLevelsA";

    // sound on/off SharedPreferance
    public static int iSoundStatus
    {
        get
        {
            // When the key has never been written, the getter returns 1.
            return PlayerPrefs.GetInt(str_SoundStatus, 1);
        }
        set
        {
            PlayerPrefs.SetInt(str_SoundStatus, value);
        }
    }

    // gun Type SharedPreferance
    public static int mi_Guntype
    {
        get
        {
            return PlayerPrefs.GetInt(_sGunType, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_sGunType, value);
        }
    }

    // TotalCoins
    public static int mi_TotalCoins
    {
        get
        {
            // Coins are the only integer property that falls back to 0; the others fall back to 1.
            return PlayerPrefs.GetInt(_sTotalCoins, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_sTotalCoins, value);
        }
    }

    // Sniper: selected_guntype
    public static int mi_Selected_Sniper
    {
        get
        {
            return PlayerPrefs.GetInt(_sSelectedGun_Sniper, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_sSelectedGun_Sniper, value);
        }
    }

    // Assault: selected_guntype
    public static int mi_Selected_Assault
    {
        get
        {
            return PlayerPrefs.GetInt(_sSelectedGun_Assault, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_sSelectedGun_Assault, value);
        }
    }

    // selected_level_in_mission_store
    public static int mi_CurrentLevel
    {
        get
        {
            return PlayerPrefs.GetInt(_sSelectedLevel, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_sSelectedLevel, value);
        }
    }

    // to check current active level for showing mission and boss level selection menu
    public static int mi_UnlockedLevels
    {
        get
        {
            return PlayerPrefs.GetInt(_sUnlockedLevels, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_sUnlockedLevels, value);
        }
    }

    // unlocked sniper weapon string
    public static string strUnlockedSnipers
    {
        get
        {
            // The default has the same length as strUnlockedSniperRef, and the assault pair
            // likewise matches in length.
            return PlayerPrefs.GetString("strUnlockedSnipers", "1000000000");
        }
        set
        {
            PlayerPrefs.SetString("strUnlockedSnipers", value);
        }
    }

    // unlocked Assualt weapon string
    public static string strUnlockedAssaults
    {
        get
        {
            return PlayerPrefs.GetString("strUnlockedAssaults", "1000000000000");
        }
        set
        {
            PlayerPrefs.SetString("strUnlockedAssaults", value);
        }
    }

    //Custom declarations
    public static string strUnlockedSniperRef = "1111111111";
    public static string strUnlockedAssaultRef = "1111111111111";
    public static string _sSceneToLoad = "0_Menu";
    /// <summary>
    /// Together the two arrays hold 1 through 20 exactly once each, ten numbers per array, which
    /// matches mi_TotalLevels; changing the level count means updating all three.
    /// </summary>
    public static int[] _iSniperLevels = { 1, 3, 4, 7, 8, 11, 13, 15, 18, 20 };
    public static int[] _iAssaultLevels = { 2, 5, 6, 9, 10, 12, 14, 16, 17, 19 };
    public static bool mb_ShowLevelsel = false;
    public static int mi_TotalLevels = 20;
    /// <summary>
    /// This key field is declared after the properties that read it. That is fine, because it is a
    /// static initializer that has already run by the time any property is called.
    /// </summary>
    private static string str_SoundStatus = "SC_Sound";
}
