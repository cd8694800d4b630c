/*
 * Runs the level select grid. Start builds the per-level lists from the children of _content;
 * Check_Locks and Check_InappBtnVis then reflect unlocked levels and purchases. Select_Level
 * either stores the chosen level and gun type and loads LoadingScene, or opens a purchase for a
 * locked level. UnlockAllLvls is static and works through _instance, which is null while this
 * object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;

public class LevelSelectionHandler : MonoBehaviour
{
    public static LevelSelectionHandler _instance;

    public GameObject mg_LevelObj;

    public List<GameObject> mlist_Levels;
    public List<Text> mlist_LevelNum;
    public List<Image> mlist_Locks;
    public List<Sprite> mlist_sprL;
    public List<Sprite> mlist_sprUL;

    public List<Image> mlist_LvlImages;
    public ScrollRect _scrRect;
    public Transform _content;
    public RectTransform _contentRect;

    public GameObject mg_BtnStoreUnlockUp;
    public GameObject mg_BtnUnlockAll;

    void Awake()
    {
        _instance = this;
    }
    void OnEnable()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    /// <summary>
    /// OnDisable clears _instance, and OnEnable restores it only if it is still null. Between a
    /// disable and the next enable, static callers find no handler.
    /// </summary>
    void OnDisable()
    {
        if (_instance) // If it exists, point the instance to null
        {
            _instance = null;
        }
    }


    void Start()
    {
        
        // Each child of _content is one tile with a fixed layout: child 0 is the level Image,
        // child 1 the number Text and child 2 the lock Image. Index i is level i+1, so tile 0
        // reads MISSION 1.
        for (int i = 0; i < _content.transform.childCount; i++)
        {
            mlist_Levels.Add(_content.transform.GetChild(i).gameObject);
            mlist_LevelNum.Add(_content.transform.GetChild(i).GetChild(1).gameObject.GetComponent<Text>());
            mlist_Locks.Add(_content.transform.GetChild(i).GetChild(2).gameObject.GetComponent<Image>());
            mlist_LvlImages.Add(_content.transform.GetChild(i).GetChild(0).gameObject.GetComponent<Image>());
            mlist_LevelNum[i].text = "MISSION " + (i+1);
        }
        Check_Locks();
        Check_InappBtnVis();
    }

    /// <summary>
    /// Unlocks the first mi_UnlockedLevels tiles by hiding their lock and showing the unlocked
    /// sprite in white. It never relocks a tile, and mlist_sprUL needs at least that many entries.
    /// </summary>
    void Check_Locks()
    {
        for (int i = 0; i < StaticVariables.mi_UnlockedLevels; i++)
        {
            mlist_Locks[i].enabled = false;
        }

        for (int i = 0; i < StaticVariables.mi_UnlockedLevels; i++)
        {
            mlist_LvlImages[i].sprite = mlist_sprUL[i];
            mlist_LvlImages[i].color = Color.white;
        }


    }

    public void Set_ScrollOnPosition()
    {
        // Every tile starts at zero scale so that all of them spring in together.
        for (int i = 0; i < mlist_Levels.Count; i++)
        {
            mlist_Levels[i].transform.localScale = Vector3.zero;
        }

        for (int i = 0; i < mlist_Levels.Count; i++)
        {
            iTween.ScaleTo(mlist_Levels[i].gameObject, iTween.Hash("Scale", Vector3.one, "time", 0.5, "easetype", iTween.EaseType.spring));
        }

        // Scrolls to the page holding the furthest unlocked level. With 5–10 unlocked, x goes to
        // -968; with 11–15, to -1939; with 16–20, to -2934. With 4 or fewer, or 21 or more, the
        // position is left unchanged.
        if (StaticVariables.mi_UnlockedLevels > 4 && StaticVariables.mi_UnlockedLevels < 11)
        {
            _content.localPosition = new Vector3(-968,  _content.localPosition.y, 0);
        }
        else if (StaticVariables.mi_UnlockedLevels > 10 && StaticVariables.mi_UnlockedLevels < 16)
        {
            _content.localPosition = new Vector3(-1939, _content.localPosition.y, 0);
        }
        else if (StaticVariables.mi_UnlockedLevels > 15 && StaticVariables.mi_UnlockedLevels < 21)
        {
            _content.localPosition = new Vector3(-2934, _content.localPosition.y, 0);
        }
    }

    public void Select_Level(int _val)
    {
        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Sound_Button.Play();
        }
        // _val is a 1-based level number and is playable up to and including mi_UnlockedLevels.
        if (_val <= StaticVariables.mi_UnlockedLevels)
        {
            StaticVariables.mi_CurrentLevel = _val;
            if (StaticVariables._iSniperLevels.Contains(_val))
            {
                StaticVariables.mi_Guntype = 1; // Sniper
            }
            // This check runs after the sniper check, so a level in both lists gets gun type 2. A
            // level in neither list keeps the previous mi_Guntype.
            if (StaticVariables._iAssaultLevels.Contains(_val))
            {
                StaticVariables.mi_Guntype = 2; // Assalut
            }

            GotoUpgrade();
        }
        else
        {
            Debug.Log("--- This is Locked Level ---- Call Inapp");

            if (AdManager.instance)
            {
                AdManager.instance.BuyItem(2, true);
            }
        }
    }

    public void GotoUpgrade()
    {
        Debug.Log("---- Selected_Lvl :::: " + StaticVariables.mi_CurrentLevel);
        StaticVariables._sSceneToLoad = "Upgrade";
        SceneManager.LoadScene("LoadingScene");
    }

    public void OnBtnClick(string _str)
    {
        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Sound_Button.Play();
        }
        switch (_str)
        {
            
            case "Btn_UALevels":
                AdManager.instance.BuyItem(2, true);
                break;
        }
    }

    
    public static void UnlockAllLvls()
    {
        StaticVariables.mi_UnlockedLevels = StaticVariables.mi_TotalLevels;
        _instance.Check_Locks();
        Debug.Log(" ---- Unlocked LEVELS::: " + StaticVariables.mi_UnlockedLevels);
        AdManager.LevelsUnlocked = 1;
        _instance.Check_InappBtnVis();
    }

    /// <summary>
    /// Hides purchase buttons for whatever is fully owned. All levels owned hides the MenuHandler
    /// level and no-ads buttons. All guns owned, meaning both unlocked strings equal their
    /// reference strings, hides the store unlock button. Both together also hide unlock-all.
    /// MenuHandler._instance must be set.
    /// </summary>
    public void Check_InappBtnVis()
    {
        if (StaticVariables.mi_UnlockedLevels == StaticVariables.mi_TotalLevels)
        {
            for (int i = 0; i < MenuHandler._instance.mg_BtnUAlvls.Length; i++)
            {
                MenuHandler._instance.mg_BtnUAlvls[i].SetActive(false);
            }
            MenuHandler._instance.mg_BtnNoads.SetActive(false);
        }
        
        if(StaticVariables.strUnlockedSnipers == StaticVariables.strUnlockedSniperRef && StaticVariables.strUnlockedAssaults == StaticVariables.strUnlockedAssaultRef)
        {
            Debug.Log("---- Guns Unlockd");
            mg_BtnStoreUnlockUp.SetActive(false);
            MenuHandler._instance.mg_BtnNoads.SetActive(false);
        }

        if (StaticVariables.mi_UnlockedLevels == StaticVariables.mi_TotalLevels && StaticVariables.strUnlockedSnipers == StaticVariables.strUnlockedSniperRef && StaticVariables.strUnlockedAssaults == StaticVariables.strUnlockedAssaultRef)
        {
            Debug.Log("---- ALL Unlockd");
            mg_BtnUnlockAll.SetActive(false);
            MenuHandler._instance.mg_BtnNoads.SetActive(false);
        }
    }


}
