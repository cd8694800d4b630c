/*
 * Runs the main menu. Pages in mg_UIObjs are switched by the Enable_UIObj coroutine. Level select
 * is a separate panel toggled by Call_LvlSel, and the store and packs panels fade through
 * CanvasGroup alpha tweens. OnBtnClick routes each named button to these, to AdManager or to
 * ExternalInterfaceHandler. Start applies the saved sound state, opens page 0 or level select
 * according to StaticVariables.mb_ShowLevelsel, and checks sign-in 0.5 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuHandler : MonoBehaviour
{
    public static MenuHandler _instance;
    public GameObject[] mg_UIObjs;
    public int mi_PageID;
    public GameObject mg_LvlSel;
    public GameObject mg_Packs;
    public GameObject mg_Store;
    public GameObject mg_BtnPacks;
    public GameObject mg_BtnStore;
    public Sprite spr_Sel;
    public Sprite spr_Desel;

    public GameObject Text_SoundOn;
    public GameObject Text_SoundOff;

    public GameObject Btn_Rate;
    public GameObject spr_SignIn;
    public GameObject spr_SignOut;

    [HeaderAttribute(" InApp Texts")]
    public Text[] Text_InappText;
    public GameObject   mg_UALPopup;
    public GameObject[] mg_BtnUAlvls;
    public List<Animator> animators;
    public GameObject mg_BtnNoads;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // iSoundStatus is used directly as the global volume, so 1 means full sound and 0 means
        // silence.
        AudioListener.volume = StaticVariables.iSoundStatus;
        checkForSoundButtons();
        Invoke("CheckSignInState", 0.5f);
        if (StaticVariables.mb_ShowLevelsel == false)
        {
            StartCoroutine(Enable_UIObj(0));
        }
        else
        {
            Call_LvlSel(true);
            LevelSelectionHandler._instance.Set_ScrollOnPosition();
        }

        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Sound_Menu.Play();
        }
    }

   
    /// <summary>
    /// Social buttons are hidden both when the panel opens and when it closes; the level-select ad
    /// action runs only when opening.
    /// </summary>
    public void Call_LvlSel(bool _isactive)
    {
        
        mg_LvlSel.SetActive(_isactive);
        AdManager.instance.HideSocialBtns();
        if (_isactive)
        {
            AdManager.instance.RunActions(AdManager.PageType.LvlSelection, 1, 0);
        }
    }
    void Update()
    {  // Remove ADS
        // The preference is polled every frame, with a missing key read as "false", so the button
        // hides as soon as "true" is saved.
        if (PlayerPrefs.GetString("NoAds", "false") == "true")
        {
            mg_BtnNoads.SetActive(false);
        }
    }

    #region "GPS"

    public void OnSignedInResponse()
    {
        Debug.Log("---- Sign OUT");
        spr_SignIn.SetActive(false);
        spr_SignOut.SetActive(true);
    }
    public void OnSignedOutResponse()
    {
        Debug.Log("---- Sign IN");
        spr_SignIn.SetActive(true);
        spr_SignOut.SetActive(false);
    }
    /// <summary>
    /// While signed in, spr_SignOut is shown; otherwise spr_SignIn is shown.
    /// </summary>
    void CheckSignInState()
    {
        if (ExternalInterfaceHandler.Instance.isSignedIn)
            OnSignedInResponse();
        else
            OnSignedOutResponse();
    }
    #endregion

    
    public void OnBtnClick(string _str)
    {
        if (Sound_Manager._instance)
        {
            Sound_Manager._instance.Sound_Button.Play();
        }
        switch (_str)
        {
            case "Btn_Play":
                Call_LvlSel(true);
                LevelSelectionHandler._instance.Set_ScrollOnPosition();
                break;
            case "Btn_Settings":
                CheckSignInState();
                StartCoroutine(Enable_UIObj(1));
                break;
            // Opens page 2, then reuses the Btn_Store case, so the store panel fades in 0.5 s
            // later.
            case "Btn_StoreM":
                StartCoroutine(Enable_UIObj(2));
                OnBtnClick("Btn_Store");
                break;
            case "Btn_Store":
                Invoke("Call_Store", 0.5f);
                break;
            case "Btn_Packs":
                Call_Packs();
                break;
            case "Btn_SetBack" :
                mg_Store.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                StartCoroutine(Enable_UIObj(0));
                break;
            case "Btn_MG" :
                AdManager.instance.ShowMoreGames();
                break;
            case "Btn_LB":
                AdManager.instance.ShowLeaderBoards();
                break;
            case "Btn_Ach":
                AdManager.instance.ShowAchievements();
                break;
            case "Btn_SignIn":
                ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SignIn);
                break;
            case "Btn_Sound":
                Sound_Manager._instance.ChangeSoundState();
                // The labels are re-read from the new iSoundStatus 0.1 s after the toggle.
                Invoke("checkForSoundButtons", 0.1f);
                break;
            case "Btn_FreeCash":
                AdManager.instance.ShowRewardVideo(1000, AdManager.RewardType.Coins);
                break;
            case "Btn_Promo":
                ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode);
                break;
          case "Btn_LSBack":
                StartCoroutine(Enable_UIObj(0));
                Call_LvlSel(false);
                break;
              
        }
    }

    private void checkForSoundButtons()
    {
        if (StaticVariables.iSoundStatus == 1)
        {
            Text_SoundOff.SetActive(false);
            Text_SoundOn.SetActive(true);
        }
        else
        {
            Text_SoundOn.SetActive(false);
            Text_SoundOff.SetActive(true);
        }
    }

    /// <summary>
    /// Switches to page ID. Every page tweens out and drops to zero scale; after 0.1 s only page ID
    /// returns to full scale and tweens in. ID must be a valid index into mg_UIObjs. Page 0 also
    /// shows the social buttons and runs the menu ad action; any other page hides them.
    /// </summary>
    public IEnumerator Enable_UIObj(int ID)
    {
        // This first yield hands control back to the caller before any page changes.
        yield return new WaitForSeconds(0f);
	    for (int i = 0; i < mg_UIObjs.Length; i++)
	    {
		    mg_UIObjs[i].GetComponent<PageAnimHandler>().Call_TweenOut();
            mg_UIObjs[i].gameObject.transform.localScale = Vector3.zero;
	    }

        yield return new WaitForSeconds(0.1f);
        mg_UIObjs[ID].gameObject.transform.localScale = Vector3.one;
        mg_UIObjs[ID].GetComponent<PageAnimHandler>().Call_TweenIn();


        if (ID == 0)
        {
            AdManager.instance.ShowSocialBtns();
            AdManager.instance.RunActions(AdManager.PageType.Menu, 1, 0);
        }
        else
        {
            AdManager.instance.HideSocialBtns();
        }
    }




    public void GotoUpgrade()
    {
        Debug.Log("---- Selected_Lvl :::: " + StaticVariables.mi_CurrentLevel);
        StaticVariables._sSceneToLoad = "Upgrade";
        SceneManager.LoadScene("LoadingScene");
    }

    #region "Store Functions"

    void Call_Store()
    {
        mg_Store.SetActive(true);
        // Fades the store from 0 to 1 over 0.5 s, with SpriteFade writing each value into its
        // CanvasGroup alpha.
        iTween.ValueTo(mg_Store.gameObject, iTween.Hash("from", 0, "to", 1, "Time", 0.5f, "easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));
    }

    void SpriteFade(float _val)
    {
        mg_Store.gameObject.GetComponent<CanvasGroup>().alpha = _val;
    }


    IEnumerator DisableObj(float _delay, GameObject _Obj)
    {
        yield return new WaitForSeconds(_delay);
        _Obj.SetActive(false);
    }

    /// <summary>
    /// Switches to the packs tab. It swaps the tab sprites and fades packs in over 0.5 s. The store
    /// fades out over 0.15 s from its current alpha and is deactivated at 0.25 s, after that fade
    /// has ended.
    /// </summary>
    void Call_Packs()
    {
        mg_BtnPacks.GetComponent<Image>().sprite = spr_Sel;
        mg_BtnStore.GetComponent<Image>().sprite = spr_Desel;
        

        mg_Packs.SetActive(true);
        iTween.ValueTo(mg_Packs.gameObject, iTween.Hash("from", 0, "to", 1, "Time", 0.5f, "easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFadeP", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));
        iTween.ValueTo(mg_Store.gameObject, iTween.Hash("from", mg_Store.gameObject.GetComponent<CanvasGroup>().alpha, "to", 0, "Time", 0.15f, "easetype", iTween.EaseType.linear, "OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));
        StartCoroutine(DisableObj(0.25f,mg_Store));
    }
    void SpriteFadeP(float _val)
    {
        mg_Packs.gameObject.GetComponent<CanvasGroup>().alpha = _val;
    }
    #endregion


    public void Call_UALPoup(bool _isactive)
    {
        mg_UALPopup.SetActive(_isactive);
    }

}
