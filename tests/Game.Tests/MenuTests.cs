/*
 * Builds the main menu, level selection, level cards and loading page from code and checks
 * navigation, store and pack fades, the sound toggle, unlocking, level picking, saved preferences,
 * external-interface answers and ad hand-offs. Menu() creates the sound and ad managers as roots
 * first, then keeps the menu scene inactive until every reference is set, so its start-up sees a
 * complete layout. State is read back from StaticVariables and PlayerPrefs. m_Log line counts show
 * which ad state or purchase path ran.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;
using B = eBUTTON_CALL_STATE;
using SV = StaticVariables;

public class MenuTests : GameTest
{
	MenuHandler m_Menu;
	LevelSelectionHandler m_Sel;
	/// <summary>
	/// Holds every state the interface answers, in order, so tests can see which calls were
	/// answered, which waited and which were dropped.
	/// </summary>
	readonly List<B> m_Got = new List<B> ();

	static GameObject M (string name, Transform parent, params Type[] types) => MissionScene.Make (name, parent, types);
	static string Scene => SceneManager.GetActiveScene ().name;
	static ExternalInterfaceHandler Ext => ExternalInterfaceHandler.Instance;
	/// <summary>
	/// Counts exact matches only, so lines with extra text are not included.
	/// </summary>
	int Count (string line) => m_Log.Count (l => l == line);

	// Managers, then the menu: 3 pages, store, packs, a closed list of 20 cards (image, text, lock).
	void Menu ()
	{
		MissionScene.Root ("Sound_Manager", typeof(Sound_Manager)).SetActive (true);
		MissionScene.Root ("AdManager", typeof(AdManager)).SetActive (true);
		GameObject scene = M ("Menu", null);
		scene.SetActive (false);
		m_Menu = M ("Canvas", scene.transform, typeof(MenuHandler)).GetComponent<MenuHandler> ();
		Transform ui = m_Menu.transform;
		// Each page is a PageAnimHandler object with a Tween child. The Select keeps the Tween's
		// parent, the page itself, so AssertPage can read both page and child scales.
		m_Menu.mg_UIObjs = new [] { "Main", "Settings", "Store" }.Select (n => M ("Tween", M (n, ui, typeof(PageAnimHandler)).transform, typeof(TweenHandler)).transform.parent.gameObject).ToArray ();
		m_Menu.mg_Store = M ("StorePanel", ui, typeof(CanvasGroup));
		m_Menu.mg_Packs = M ("PacksPanel", ui, typeof(CanvasGroup));
		m_Menu.mg_Store.SetActive (false);
		m_Menu.mg_Packs.SetActive (false);
		m_Menu.mg_BtnPacks = M ("BtnPacks", ui, typeof(Image));
		m_Menu.mg_BtnStore = M ("BtnStore", ui, typeof(Image));
		m_Menu.mg_BtnUAlvls = new [] { M ("BtnUAL1", ui), M ("BtnUAL2", ui) };
		m_Sel = M ("LevelSelection", scene.transform, typeof(LevelSelectionHandler)).GetComponent<LevelSelectionHandler> ();
		m_Sel.gameObject.SetActive (false);
		MissionScene.Fill (m_Sel);
		// Twenty cards with Image, Num and Lock children, plus one unlocked sprite each, so
		// mlist_sprUL[i] belongs to card i + 1.
		for (int i = 0; i < 20; i++) {
			Transform card = M ("Level" + (i + 1), m_Sel._content).transform;
			M ("Image", card, typeof(Image));
			M ("Num", card, typeof(Text));
			M ("Lock", card, typeof(Image));
			m_Sel.mlist_sprUL.Add (new Sprite ());
		}
		m_Menu.mg_LvlSel = m_Sel.gameObject;
		MissionScene.Fill (m_Menu);
		// Activated last so the menu starts with every reference in place.
		scene.SetActive (true);
		Host.Run (0.5f);
	}

	void OpenLevels ()
	{
		m_Menu.OnBtnClick ("Btn_Play");
		Host.Run (0.1f);
	}

	/// <summary>
	/// Only page id may be at full scale, and its tween child too; every other page must be shrunk
	/// to zero.
	/// </summary>
	void AssertPage (int id)
	{
		for (int i = 0; i < 3; i++)
			Equal (i == id ? Vector3.one : Vector3.zero, m_Menu.mg_UIObjs [i].transform.localScale);
		Equal (Vector3.one, m_Menu.mg_UIObjs [id].transform.GetChild (0).localScale);
	}

	// LevelDetails cards under Image parents, sharing one mission panel.
	LevelDetails[] Cards (params (int n, string diff)[] cards)
	{
		GameObject root = M ("Levels", null);
		root.SetActive (false);
		GameObject panel = M ("MissionPanel", root.transform, typeof(Image), typeof(CanvasGroup));
		Text[] t = new [] { "Num", "Rate", "Difficulty", "Rewards" }.Select (n => M (n, panel.transform, typeof(Text)).GetComponent<Text> ()).ToArray ();
		LevelDetails[] list = cards.Select (c => {
			// Each card's Details sits under an Image parent whose sprite shows the lock state.
			// The fire rate is 10 × the level number, so level 3 shows 30 %.
			LevelDetails d = M ("Details", M ("Card" + c.n, root.transform, typeof(Image)).transform, typeof(LevelDetails), typeof(Animator)).GetComponent<LevelDetails> ();
			(d.mi_LevelNum, d.ms_Difficulty, d.mi_FireRate, d.mg_MissionPanel, d.clr_Sniper, d.clr_Assault) = (c.n, c.diff, 10 * c.n, panel, Color.blue, Color.black);
			(d.Text_LevelNum, d.Text_ReqFireRate, d.Text_Difficulty, d.Text_Rewards) = (t [0], t [1], t [2], t [3]);
			MissionScene.Fill (d);
			// Animators start disabled and are registered with the menu, so the tests can see
			// which card a selection turns on.
			d.GetComponent<Animator> ().enabled = false;
			m_Menu.animators.Add (d.GetComponent<Animator> ());
			return d;
		}).ToArray ();
		root.SetActive (true);
		// Lets the cards' start-up finish, including opening the panel for the highest unlocked
		// card.
		Host.Run (1.1f);
		return list;
	}

	static Sprite CardSprite (LevelDetails d) => d.transform.parent.GetComponent<Image> ().sprite;
	static string[] Panel (LevelDetails d) => new [] { d.Text_LevelNum.text, d.Text_ReqFireRate.text, d.Text_Difficulty.text };

	/// <summary>
	/// Records each new value the reader gives over at most frames frames. It stops once a scene
	/// name is active, so the last values before the load are kept.
	/// </summary>
	static List<string> Changes (Func<string> read, int frames)
	{
		List<string> seen = new List<string> { read () };
		for (int i = 0; i < frames && Scene == ""; i++) {
			Host.Frame ();
			if (seen.Last () != read ())
				seen.Add (read ());
		}
		return seen;
	}

	/// <summary>
	/// Sets the target scene first and plays 60 s of menu music so the page's muting can be seen.
	/// The progress bar is a private field, so it is injected by reflection before the root is
	/// activated.
	/// </summary>
	LoadingPage Loading (string scene)
	{
		SV._sSceneToLoad = scene;
		MissionScene.Root ("Sound_Manager", typeof(Sound_Manager)).SetActive (true);
		AudioSource music = Sound_Manager._instance.Sound_Menu;
		music.clip = new AudioClip { length = 60 };
		music.Play ();
		GameObject root = MissionScene.Root ("Loading", typeof(LoadingPage));
		typeof(LoadingPage).GetField ("_ProgressBarSlider", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (root.GetComponent<LoadingPage> (), M ("Bar", root.transform, typeof(Image)).GetComponent<Image> ());
		root.SetActive (true);
		return root.GetComponent<LoadingPage> ();
	}

	/// <summary>
	/// Ads State::Menu is logged at start and again when Btn_SetBack returns from the store page,
	/// which also leaves the store faded to 0.
	/// </summary>
	[Fact]
	public void MenuStart_MainPage_ButtonsLeaveOnlyTheirPageShown ()
	{
		Menu ();
		AssertPage (0);
		Equal (1, Count ("Ads State::Menu"));
		m_Menu.OnBtnClick ("Btn_Settings");
		Host.Run (0.5f);
		AssertPage (1);
		m_Menu.OnBtnClick ("Btn_StoreM");
		Host.Run (1.2f);
		AssertPage (2);
		m_Menu.OnBtnClick ("Btn_SetBack");
		Host.Run (0.5f);
		AssertPage (0);
		Equal (0f, m_Menu.mg_Store.GetComponent<CanvasGroup> ().alpha);
		Equal (2, Count ("Ads State::Menu"));
		OpenLevels ();
		m_Menu.OnBtnClick ("Btn_LSBack");
		Host.Run (0.5f);
		AssertPage (0);
		False (m_Menu.mg_LvlSel.activeSelf);
	}

	/// <summary>
	/// The store opens late: still inactive at 0.4 s, mid-fade at 0.75 s, full at 1.25 s. Packs
	/// swaps the tab sprites and keeps both panels active while the store fades to 0, then hides
	/// the store with packs fully shown.
	/// </summary>
	[Fact]
	public void Store_FadesInLate_PacksSwapTabsFadeInAndCloseStore ()
	{
		Menu ();
		CanvasGroup store = m_Menu.mg_Store.GetComponent<CanvasGroup> (), packs = m_Menu.mg_Packs.GetComponent<CanvasGroup> ();
		m_Menu.OnBtnClick ("Btn_Store");
		Host.Run (0.4f);
		False (m_Menu.mg_Store.activeSelf);
		Host.Run (0.35f);
		InRange (store.alpha, 0.2f, 0.8f);
		Host.Run (0.5f);
		Equal (1f, store.alpha);
		m_Menu.OnBtnClick ("Btn_Packs");
		Same (m_Menu.spr_Sel, m_Menu.mg_BtnPacks.GetComponent<Image> ().sprite);
		Same (m_Menu.spr_Desel, m_Menu.mg_BtnStore.GetComponent<Image> ().sprite);
		Host.Run (0.2f);
		True (m_Menu.mg_Store.activeSelf && m_Menu.mg_Packs.activeSelf);
		Equal (0f, store.alpha);
		Host.Run (0.4f);
		False (m_Menu.mg_Store.activeSelf);
		Equal (1f, packs.alpha);
	}

	/// <summary>
	/// One tap saves 0 under SC_Sound and mutes the listener, but the labels swap only after 0.15
	/// s. Reloading and rebuilding the menu keeps the first Sound_Manager.
	/// </summary>
	[Fact]
	public void BtnSound_SavesFlippedStatusAndVolume_LabelsFollow_OneManagerAcrossMenuLoads ()
	{
		Menu ();
		m_Menu.OnBtnClick ("Btn_Sound");
		Equal ((0, 0f), (PlayerPrefs.GetInt ("SC_Sound", -1), AudioListener.volume));
		Equal ((true, false), (m_Menu.Text_SoundOn.activeSelf, m_Menu.Text_SoundOff.activeSelf));
		Host.Run (0.15f);
		Equal ((false, true), (m_Menu.Text_SoundOn.activeSelf, m_Menu.Text_SoundOff.activeSelf));
		m_Menu.OnBtnClick ("Btn_Sound");
		Host.Run (0.15f);
		Equal ((1, 1f), (PlayerPrefs.GetInt ("SC_Sound", -1), AudioListener.volume));
		Equal ((true, false), (m_Menu.Text_SoundOn.activeSelf, m_Menu.Text_SoundOff.activeSelf));
		Sound_Manager sounds = Sound_Manager._instance;
		SceneManager.LoadScene ("0_Menu");
		Host.Frame ();
		Menu ();
		Same (sounds, Sound_Manager._instance);
	}

	/// <summary>
	/// With 7 unlocked, locks are off for cards 1 to 7, card 7 gets its unlocked sprite while card
	/// 8 has none, and the list scrolls to -968.
	/// </summary>
	[Fact]
	public void BtnPlay_LabelsMissionsUnlocksSavedCountAndScrolls ()
	{
		SV.mi_UnlockedLevels = 7;
		Menu ();
		OpenLevels ();
		Equal (1, Count ("Ads State::LevelSelection"));
		Equal (-968f, m_Sel._content.localPosition.x);
		Equal (Enumerable.Range (1, 20).Select (i => "MISSION " + i), m_Sel.mlist_LevelNum.Select (t => t.text));
		Equal (Enumerable.Range (0, 20).Select (i => i >= 7), m_Sel.mlist_Locks.Select (l => l.enabled));
		Same (m_Sel.mlist_sprUL [6], m_Sel.mlist_LvlImages [6].sprite);
		Null (m_Sel.mlist_LvlImages [7].sprite);
		True (m_Menu.mg_BtnUAlvls [0].activeSelf);
	}

	/// <summary>
	/// The content starts at x 5 each time. 4 unlocked leaves it there, 5 and 10 go to -968, 11 and
	/// 15 to -1939, and 16 to -2934. The call also shrinks the cards, which grow back within 0.6 s.
	/// </summary>
	[Fact]
	public void Scroll_StepsByUnlockedCount_CardsPopBackIn ()
	{
		Menu ();
		OpenLevels ();
		foreach ((int n, float x) in new [] { (4, 5f), (5, -968f), (10, -968f), (11, -1939f), (15, -1939f), (16, -2934f) }) {
			SV.mi_UnlockedLevels = n;
			m_Sel._content.localPosition = new Vector3 (5, 0, 0);
			m_Sel.Set_ScrollOnPosition ();
			Equal (x, m_Sel._content.localPosition.x);
		}
		Equal (Vector3.zero, m_Sel.mlist_Levels [0].transform.localScale);
		Host.Run (0.6f);
		All (m_Sel.mlist_Levels, l => Equal (Vector3.one, l.transform.localScale));
	}

	/// <summary>
	/// Expected per case: the level unlock buttons hide once all 20 levels are open, store unlock
	/// once all snipers are, unlock-all only when both are, and no-ads when either is. For example,
	/// 20 levels with the partial sniper string hides the level buttons and no-ads but keeps the
	/// other two.
	/// </summary>
	[Fact]
	public void InappButtons_HideWithAllLevels_AllGuns_OrBoth ()
	{
		Menu ();
		OpenLevels ();
		SV.strUnlockedAssaults = SV.strUnlockedAssaultRef;
		foreach ((int levels, bool guns) in new [] { (7, false), (20, false), (7, true), (20, true) }) {
			SV.mi_UnlockedLevels = levels;
			SV.strUnlockedSnipers = guns ? SV.strUnlockedSniperRef : "1100000000";
			GameObject[] buttons = { m_Menu.mg_BtnUAlvls [0], m_Menu.mg_BtnUAlvls [1], m_Sel.mg_BtnStoreUnlockUp, m_Sel.mg_BtnUnlockAll, m_Menu.mg_BtnNoads };
			foreach (GameObject b in buttons)
				b.SetActive (true);
			m_Sel.Check_InappBtnVis ();
			bool all = levels == 20;
			Equal (new [] { !all, !all, !guns, !(all && guns), !(all || guns) }, buttons.Select (b => b.activeSelf));
		}
	}

	/// <summary>
	/// Level 2 takes gun 2 and level 3 gun 1. The selection sets Upgrade as the next scene, and the
	/// load happens on the next frame.
	/// </summary>
	[Fact]
	public void SelectLevel_SetsLevelAndGun_LoadsUpgradeViaLoadingScene ()
	{
		SV.mi_UnlockedLevels = 3;
		Menu ();
		OpenLevels ();
		m_Sel.Select_Level (2);
		Equal ((2, 2), (SV.mi_CurrentLevel, SV.mi_Guntype));
		m_Sel.Select_Level (3);
		Equal ((3, 1), (SV.mi_CurrentLevel, SV.mi_Guntype));
		Equal ("Upgrade", SV._sSceneToLoad);
		Host.Frame ();
		Equal ("LoadingScene", Scene);
	}

	/// <summary>
	/// The locked pick and the unlock button each reach the unpaid purchase, so its line appears
	/// twice. Levels, lock, target scene and active scene stay unchanged.
	/// </summary>
	[Fact]
	public void SelectLockedLevel_UnpaidPurchase_NothingUnlocksOrLoads ()
	{
		SV.mi_UnlockedLevels = 3;
		Menu ();
		OpenLevels ();
		m_Sel.Select_Level (4);
		m_Sel.OnBtnClick ("Btn_UALevels");
		Host.Frame ();
		Equal (2, Count ("AdManager: purchase of item 2 not paid, nothing unlocked"));
		Equal ((3, 1), (SV.mi_UnlockedLevels, SV.mi_CurrentLevel));
		True (m_Sel.mlist_Locks [3].enabled);
		Equal ("0_Menu", SV._sSceneToLoad);
		Equal ("", Scene);
	}

	/// <summary>
	/// With test payment on, picking locked level 9 buys unlock-all: 20 levels, counter 1, all
	/// locks off and buttons hidden, but no load. Picking 9 again loads with gun 2.
	/// </summary>
	[Fact]
	public void PaidUnlockAll_OpensEveryCardHidesButtons_ThenLevelLoads ()
	{
		SV.mi_UnlockedLevels = 3;
		AdManager.LevelsUnlocked = 0;
		Menu ();
		OpenLevels ();
		AdManager.mb_TestPaid = true;
		m_Sel.Select_Level (9);
		Host.Frame ();
		Equal ((20, 1), (SV.mi_UnlockedLevels, AdManager.LevelsUnlocked));
		All (m_Sel.mlist_Locks, l => False (l.enabled));
		False (m_Menu.mg_BtnUAlvls [1].activeSelf || m_Menu.mg_BtnNoads.activeSelf);
		Equal ("", Scene);
		m_Sel.Select_Level (9);
		Host.Frame ();
		Equal ((9, 2), (SV.mi_CurrentLevel, SV.mi_Guntype));
		Equal ("LoadingScene", Scene);
	}

	/// <summary>
	/// With 3 unlocked, card 5 shows locked while the highest open card, 3, selects itself: level
	/// 3, gun 1, green Basic on sniper blue, panel fully shown. Selecting card 2 gives gun 2, red
	/// Hard on assault black, and only its animator running.
	/// </summary>
	[Fact]
	public void LevelCards_Locks_HighestOpensPanel_SelectMovesPanelAndGun ()
	{
		SV.mi_UnlockedLevels = 3;
		Menu ();
		LevelDetails[] c = Cards ((2, "Hard"), (3, "Basic"), (5, "Medium"));
		Same (c [0].spr_Unlocked, CardSprite (c [0]));
		Same (c [2].spr_Locked, CardSprite (c [2]));
		Equal ((3, 1), (SV.mi_CurrentLevel, SV.mi_Guntype));
		Equal (new [] { "Mission 3", "30 %", "Basic" }, Panel (c [1]));
		Equal (Color.green, c [1].Text_Difficulty.color);
		Equal (Color.blue, c [1].mg_MissionPanel.GetComponent<Image> ().color);
		Equal (1f, c [1].mg_MissionPanel.GetComponent<CanvasGroup> ().alpha);
		True (c [1].GetComponent<Animator> ().enabled);
		c [0].SelectLevel ();
		Equal ((2, 2), (SV.mi_CurrentLevel, SV.mi_Guntype));
		Equal (new [] { "Mission 2", "20 %", "Hard" }, Panel (c [0]));
		Equal (Color.red, c [0].Text_Difficulty.color);
		Equal (Color.black, c [0].mg_MissionPanel.GetComponent<Image> ().color);
		Equal (new [] { true, false, false }, c.Select (d => d.GetComponent<Animator> ().enabled));
	}

	/// <summary>
	/// Medium keeps the label white. The cards share one panel, so card 1 shows card 3's yellow
	/// Boss. Locked card 5 changes nothing until unlocks reach 5 and Check_Lock swaps its sprite.
	/// </summary>
	[Fact]
	public void LockedCard_KeepsLevelAndPanel_OtherDifficultyKeepsColour ()
	{
		SV.mi_UnlockedLevels = 3;
		Menu ();
		LevelDetails[] c = Cards ((1, "Medium"), (3, "Boss"), (5, "Hard"));
		Equal (Color.white, c [0].Text_Difficulty.color);
		c [0].SelectLevel ();
		c [1].SelectLevel ();
		Equal (("Boss", Color.yellow), (c [0].Text_Difficulty.text, c [0].Text_Difficulty.color));
		c [2].SelectLevel ();
		Equal ((3, 1), (SV.mi_CurrentLevel, SV.mi_Guntype));
		Equal (new [] { "Mission 3", "30 %", "Boss" }, Panel (c [2]));
		SV.mi_UnlockedLevels = 5;
		c [2].Check_Lock ();
		Same (c [2].spr_Unlocked, CardSprite (c [2]));
	}

	/// <summary>
	/// By the level lists, 5 is an assault level and 4 a sniper level. The pick loads through
	/// LoadingScene on the next frame.
	/// </summary>
	[Fact]
	public void QuickPick_GunAndSceneByTheLevelLists_ViaLoadingScene ()
	{
		Test_Selection pick = M ("Pick", null, typeof(Test_Selection)).GetComponent<Test_Selection> ();
		pick.SelectLevel (5);
		Equal ((5, 2, "Assault_Forest"), (SV.mi_CurrentLevel, SV.mi_Guntype, SV._sSceneToLoad));
		pick.SelectLevel (4);
		Equal ((4, 1, "Sniper_Forest"), (SV.mi_CurrentLevel, SV.mi_Guntype, SV._sSceneToLoad));
		Host.Frame ();
		Equal ("LoadingScene", Scene);
	}

	/// <summary>
	/// Muting and stopping the music happen at once. After 1.9 s the percent text steps through 0
	/// %, 40 %, 70 % and 100 % before the scene becomes active.
	/// </summary>
	[Fact]
	public void LoadingPage_MutesWaits2s_BarAndPercentFollowLoad ()
	{
		LoadingPage page = Loading ("Sniper_Forest");
		Equal (0f, AudioListener.volume);
		False (Sound_Manager._instance.Sound_Menu.isPlaying);
		Host.Run (1.9f);
		Equal (new [] { "0 %", "40 %", "70 %", "100 %" }, Changes (() => page.txt_Loading1.text, 30));
		Equal ("Sniper_Forest", Scene);
	}

	/// <summary>
	/// The dots grow from one to three, then restart from none. An empty name never loads, and the
	/// percentage stays at 0 %.
	/// </summary>
	[Fact]
	public void LoadingPage_EmptyNameLoadsNothing_DotsCycle ()
	{
		LoadingPage page = Loading ("");
		Equal (new [] { "", "Loading.", "Loading..", "Loading...", "Loading", "Loading." }, Changes (() => page.txt_Loading.text, 30));
		Host.Run (3f);
		Equal ("0 %", page.txt_Loading1.text);
		Equal ("", Scene);
	}

	/// <summary>
	/// Saved prefs mute the sound, open 12 levels and all guns. ShowLevelsel opens the list
	/// directly, so only the LevelSelection ad state is logged, and 12 unlocks scroll to -1939.
	/// Picking 12 saves level 12 and gun 2.
	/// </summary>
	[Fact]
	public void SavedProgress_PrefsShapeTheMenu_NewPicksSaved ()
	{
		PlayerPrefs.SetInt ("SC_Sound", 0);
		PlayerPrefs.SetInt ("UnlockedLevelsA", 12);
		PlayerPrefs.SetString ("strUnlockedSnipers", "1111111111");
		PlayerPrefs.SetString ("strUnlockedAssaults", "1111111111111");
		SV.mb_ShowLevelsel = true;
		Menu ();
		Equal (0f, AudioListener.volume);
		True (m_Menu.Text_SoundOff.activeSelf);
		True (m_Menu.mg_LvlSel.activeSelf);
		Equal ((0, 1), (Count ("Ads State::Menu"), Count ("Ads State::LevelSelection")));
		Equal (-1939f, m_Sel._content.localPosition.x);
		Equal (12, m_Sel.mlist_Locks.Count (l => !l.enabled));
		False (m_Sel.mg_BtnStoreUnlockUp.activeSelf);
		m_Sel.Select_Level (12);
		Equal ((12, 2), (PlayerPrefs.GetInt ("SelectedLevelA"), PlayerPrefs.GetInt ("GunTypeA")));
	}

	/// <summary>
	/// Defaults with no saved prefs. Sorting both level lists must give exactly 1..mi_TotalLevels,
	/// so each level is in one list only.
	/// </summary>
	[Fact]
	public void FreshInstall_Defaults_LevelListsSplit1To20 ()
	{
		Equal (new [] { 1, 1, 0, 1, 1, 1, 1 }, new [] { SV.iSoundStatus, SV.mi_Guntype, SV.mi_TotalCoins, SV.mi_Selected_Sniper, SV.mi_Selected_Assault, SV.mi_CurrentLevel, SV.mi_UnlockedLevels });
		Equal (("1000000000", "1000000000000"), (SV.strUnlockedSnipers, SV.strUnlockedAssaults));
		Equal (Enumerable.Range (1, SV.mi_TotalLevels), SV._iSniperLevels.Concat (SV._iAssaultLevels).OrderBy (i => i));
	}

	/// <summary>
	/// Discount answers at once, while CoinVideoAds waits for OnReturn. It is answered once even
	/// though OnReturn is called twice, and the instance survives a scene load.
	/// </summary>
	[Fact]
	public void ExternalInterface_OnePersistentInstance_AnswersOnce ()
	{
		ExternalInterfaceHandler ext = Ext;
		Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		SceneManager.LoadScene ("0_Menu");
		Host.Frame ();
		Same (ext, Ext);
		ext.OnExternalCallFromGame (B.Discount, m_Got.Add);
		ext.OnExternalCallFromGame (B.CoinVideoAds, m_Got.Add);
		Equal (new [] { B.Discount }, m_Got);
		ext.OnReturn ();
		ext.OnReturn ();
		Equal (new [] { B.Discount, B.CoinVideoAds }, m_Got);
	}

	/// <summary>
	/// States in now answer immediately and the rest wait. A None video success and an OnReturn
	/// answer none of the waiting ones. The ResumeGame success then answers ResumeVideoAds once,
	/// not GiftBox, despite being repeated.
	/// </summary>
	[Fact]
	public void ExternalCalls_AtOnceOrWaiting_VideoAnswersOnlyResume ()
	{
		ExternalInterfaceHandler ext = Ext;
		B[] now = { B.ResumeVideoAds, B.Discount, B.NoAds, B.UnlockAllLevels, B.UnlockAllUpgrades, B.UnlockAllLevelsAndUpgrades, B.FBShare, B.Rate };
		foreach (B s in now.Concat (new [] { B.PromoCode, B.CoinVideoAds, B.MoreGames, B.GiftBox, B.YouTubeSubscribe }))
			ext.OnExternalCallFromGame (s, m_Got.Add);
		Equal (now, m_Got);
		ext.OnVideoAdsViewSuccess (eVIDEO_ADS_STATE.None);
		ext.OnReturn ();
		Equal (now, m_Got);
		ext.OnExternalCallFromGame (B.GiftBox, m_Got.Add);
		ext.OnVideoAdsViewSuccess (eVIDEO_ADS_STATE.ResumeGame);
		ext.OnVideoAdsViewSuccess (eVIDEO_ADS_STATE.ResumeGame);
		Equal (now.Append (B.ResumeVideoAds), m_Got);
	}

	/// <summary>
	/// MoreGames returns a number from 1 to 4 as text. Rate shows at count 2 but not 5, and share
	/// at 5 but not 2. Each SignIn call flips isSignedIn.
	/// </summary>
	[Fact]
	public void ExternalInterface_PopUps_SocialRateShare_SignInToggles ()
	{
		ExternalInterfaceHandler ext = Ext;
		Equal ("Like Playing Game Please Rate Us!!", ext.getStringForPopUps (B.Rate));
		Equal ("Like Playing Game Please Share your happiness!!", ext.getStringForPopUps (B.FBShare));
		Equal ("Get Special Discount of 50% OFF!!", ext.getStringForPopUps (B.Discount));
		InRange (int.Parse (ext.getStringForPopUps (B.MoreGames)), 1, 4);
		Equal (new [] { true, false, false, false }, new [] { B.SignIn, B.Rate, B.FBShare, B.Discount }.Select (ext.getSocialButtonStatus));
		Equal (new [] { true, false, true, false }, new [] { (B.Rate, 2), (B.Rate, 5), (B.FBShare, 5), (B.FBShare, 2) }.Select (p => ext.getRateShareStatus (p.Item1, p.Item2)));
		ext.OnPGSRelatedCalls (B.SignIn);
		True (ext.isSignedIn);
		ext.OnPGSRelatedCalls (B.SignIn);
		False (ext.isSignedIn);
	}

	/// <summary>
	/// Three taps leave the player signed in, and a rebuilt menu shows that state after 0.1 s.
	/// </summary>
	[Fact]
	public void SignIn_TapsToggleTheSprites_ANewMenuShowsTheState ()
	{
		Menu ();
		m_Menu.OnBtnClick ("Btn_SignIn");
		Equal ((false, true), (m_Menu.spr_SignIn.activeSelf, m_Menu.spr_SignOut.activeSelf));
		m_Menu.OnBtnClick ("Btn_SignIn");
		Equal ((true, false), (m_Menu.spr_SignIn.activeSelf, m_Menu.spr_SignOut.activeSelf));
		m_Menu.OnBtnClick ("Btn_SignIn");
		SceneManager.LoadScene ("0_Menu");
		Host.Frame ();
		Menu ();
		Host.Run (0.1f);
		Equal ((false, true), (m_Menu.spr_SignIn.activeSelf, m_Menu.spr_SignOut.activeSelf));
	}

	/// <summary>
	/// Each button is handed to the ad manager and logged. Free cash without a video service grants
	/// nothing, so coins stay 100. RunActions logs one ad state per PageType after the first Menu
	/// logged by Menu(). FacebookShare answers FBShare through the interface callback.
	/// </summary>
	[Fact]
	public void AdManager_HandsButtonsAdsShareOver_FreeCashGrantsNothing ()
	{
		SV.mi_TotalCoins = 100;
		Menu ();
		foreach (string b in new [] { "Btn_MG", "Btn_LB", "Btn_Ach", "Btn_FreeCash", "Btn_Promo" })
			m_Menu.OnBtnClick (b);
		M ("UI", null, typeof(InGameUIHandler)).GetComponent<InGameUIHandler> ().OnBtnClick ("Btn_FreeGifts");
		Contains ("************* PROMO CODE Success:", m_Log);
		Contains ("************* Gift Box Success:", m_Log);
		Contains ("************* MORE GAMES Success:", m_Log);
		Contains ("************* Show Leaderboard Success:", m_Log);
		Contains ("************* Show Achievement Success:", m_Log);
		Contains ("AdManager: no video service here, Coins reward of 1000 not granted", m_Log);
		Equal (100, SV.mi_TotalCoins);
		foreach (AdManager.PageType p in Enum.GetValues (typeof(AdManager.PageType)))
			AdManager.instance.RunActions (p, 1, 0);
		Equal (new [] { "Menu", "Menu", "LevelSelection", "GamePlay", "LevelComplete", "LevelFailed" }.Select (s => "Ads State::" + s), m_Log.Where (l => l.StartsWith ("Ads State::")));
		Ext.OnInterfaceCallback = m_Got.Add;
		AdManager.instance.FacebookShare (10);
		Equal (new [] { B.FBShare }, m_Got);
	}
}
