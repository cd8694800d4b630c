/*
 * Drives the hunting game's mission scene frame by frame through Host and checks its rules for the
 * sniper and assault modes. The areas covered are the begin screen, firing and reloading, damage
 * by hit part, bullet-follow kills, wave progress, level complete and failed payouts, pause, scene
 * exits, X-ray charge and animal movement. Mission() yields a sniper mission, and Assault() here
 * builds gun type 2 on a level of two waves. The helpers reach live objects through singletons
 * (_instance, myScript), so they work only after a scene is built and Host.Run has let its
 * start-up run. Asserted values depend on the exact Run durations.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using S = GameManager.e_GameState;

public class LevelTests : GameTest
{
	/// <summary>
	/// Evaluated on every access, so it reads the handler of whichever scene was built most
	/// recently.
	/// </summary>
	static InGameUIHandler Hud => InGameUIHandler._instance;
	/// <summary>
	/// The first AnimalBehaviour found under level 0. Only sniper missions have one there: in
	/// Assault() level 0 is an empty Level1, so this is null. Animal() adds later animals as
	/// siblings, and this still returns the one found first.
	/// </summary>
	static AnimalBehaviour Deer => LevelManager._instance.mg_Levels [0].GetComponentInChildren<AnimalBehaviour> ();

	/// <summary>
	/// One second lets the begin transition finish before callers assert on positions and states.
	/// </summary>
	static void Begin ()
	{
		Hud.OnBtnClick ("Btn_Begin");
		Host.Run (1f);
	}

	static GameManager Play ()
	{
		GameManager gm = Mission ();
		Begin ();
		return gm;
	}

	/// <summary>
	/// Moves the ray origin vertically under its parent to pick what the ray meets. The tests use
	/// -0.8, 0 and 5.
	/// </summary>
	static void Aim (float y) => genericShooter.myScript.rayfirer.localPosition = new Vector3 (0, y, 0);

	/// <summary>
	/// Fires by message straight on the ray script, unlike the tests that go through
	/// GameManager.CheckFire.
	/// </summary>
	static void Fire () => raycastfire._instance.SendMessage ("fire");

	/// <summary>
	/// Capped at 600 frames, so a shot that never lands ends the loop instead of hanging, and the
	/// caller's asserts then fail.
	/// </summary>
	static void UntilDeerDies ()
	{
		for (int i = 0; i < 600 && Deer.mf_HealthVal > 0; i++)
			Host.Frame ();
	}

	/// <summary>
	/// Counts Awake calls in a static field. Its template sits under an inactive parent, where
	/// Unity runs no Awake, so only instantiated copies are counted.
	/// </summary>
	class Spawned : MonoBehaviour
	{
		public static int Count;
		void Awake () => Count++;
	}

	/// <summary>
	/// The bool test on a Component uses Unity's overloaded conversion, so both null and a
	/// destroyed parent produce a root object.
	/// </summary>
	static GameObject Make (string name, Component parent, params System.Type[] types) => MissionScene.Make (name, parent ? parent.transform : null, types);

	// A collider of the animal on the aim line, 2 m in front of its head.
	static GameObject Part (AnimalBehaviour a, string name, string tag)
	{
		GameObject p = Make (name, a, typeof(BoxCollider));
		// The tag and name decide how the aim label and shot code treat the part. Several tests
		// retag or rename one part between shots.
		p.tag = tag;
		p.transform.localPosition = new Vector3 (0, 1.6f, -2);
		return p;
	}

	static AnimalBehaviour Animal (Transform parent, Vector3 pos)
	{
		// Adds the agent and animator the animal reads, places it, then applies MissionScene.Fill
		// to it.
		AnimalBehaviour a = Make ("Animal", parent, typeof(AnimalBehaviour), typeof(NavMeshAgent), typeof(Animator)).GetComponent<AnimalBehaviour> ();
		a.transform.position = pos;
		MissionScene.Fill (a);
		// Every animal gets a Rex_Body part at its own origin rather than 2 m in front.
		Part (a, "Body", "Rex_Body").transform.localPosition = new Vector3 (0, 1.6f, 0);
		return a;
	}

	/// <summary>
	/// Builds one assault wave: an inactive wave root whose Animals child holds one animal 20 m
	/// beyond the wave's player position. For z = 10 the player stands at z 10 and the animal at z
	/// 30. mlist_Dinos starts empty; the wave tests read mlist_Dinos[0] after Begin.
	/// </summary>
	static LevelInfo.Waves Wave (Transform level, float z)
	{
		GameObject w = Make ("Wave", level), animals = Make ("Animals", w.transform);
		// Inactive so the wave test can see the next wave switched on only after the previous one
		// is cleared.
		w.SetActive (false);
		Animal (animals.transform, new Vector3 (0, 0, z + 20));
		Transform pos = Make ("PlayerPos", level).transform;
		pos.position = new Vector3 (0, 0, z);
		return new LevelInfo.Waves { mg_WaveObj = w, mg_AnimalsObj = animals, mt_PlayerPos = pos, mlist_Dinos = new List<AnimalBehaviour> () };
	}

	// Mission 2 for an assault gun: HUD, manager, the assault player and a level of two waves with one animal each.
	static GameManager Assault ()
	{
		// Gun type 2 with current level 2. The level list below puts Level2 at index 1 behind an
		// empty Level1, so the begin test can check that level 0 stays hidden.
		StaticVariables.mi_Guntype = 2;
		StaticVariables.mi_CurrentLevel = 2;
		// Created as a root before the scene so it exists when the scene's objects start.
		MissionScene.Root ("AdManager", typeof(AdManager)).SetActive (true);
		GameObject scene = MissionScene.Root ("Scene");
		InGameUIHandler hud = Make ("UI", scene.transform, typeof(InGameUIHandler), typeof(FadeInOut), typeof(ZoomSlider)).GetComponent<InGameUIHandler> ();
		// Indexed by level; entry 1 belongs to this level.
		hud.ms_LvlObjmsgs = new [] { "", "Clear the waves" };
		hud.mg_Tuto = new [] { Make ("T1", hud), Make ("T2", hud) };
		hud.GetComponent<FadeInOut> ().FadeImage = Make ("Fade", hud, typeof(Image));
		// Fill is applied to all three HUD behaviours, not only the handler.
		foreach (MonoBehaviour c in hud.GetComponents<MonoBehaviour> ())
			MissionScene.Fill (c);

		GameManager gm = Make ("GameManager", scene.transform, typeof(GameManager), typeof(AssaultMovement), typeof(MapCanvasController)).GetComponent<GameManager> ();
		gm.mg_AssaultObj = Make ("Assaults", scene.transform);
		GameObject player = Make ("Assault1", gm.mg_AssaultObj.transform, typeof(CharacterController), typeof(playercontroller), typeof(AudioSource));
		// Starts inactive; the begin test expects the game to activate it and move it to its level
		// position.
		player.SetActive (false);
		GameObject cam = Make ("MainCamera", player.transform, typeof(Camera)), root = Make ("WeaponRoot", cam.transform, typeof(Animator));
		// Tagged so Camera.main resolves to it, which the zoom test reads.
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3 (0, 1.6f, 0);
		GenericShooter_Assault gun = Make ("Gun", root.transform, typeof(GenericShooter_Assault), typeof(weaponSway), typeof(Animator), typeof(AudioSource)).GetComponent<GenericShooter_Assault> ();
		gun.myAudioSource = gun.GetComponent<AudioSource> ();
		gun.player = player.transform;
		gun.weaponRoot = root.transform;
		gun.rayfirer = Make ("RayFirer", cam.transform, typeof(RayCastFire_Assault)).transform;
		gun.weaponcamera = Make ("WeaponCamera", cam.transform, typeof(Camera)).GetComponent<Camera> ();
		gun.shell = Make ("Shell", gun, typeof(Rigidbody));
		gun.shell.SetActive (false);
		gun.GunMesh = new [] { Make ("GunMesh", gun, typeof(MeshRenderer)) };
		gun.Is_ReadyShoot = true;
		MissionScene.Fill (gun);
		gun.GetComponent<weaponSway> ().myCamera = cam.transform;
		playercontroller walker = player.GetComponent<playercontroller> ();
		walker.mycamera = cam.transform;
		walker.weaponRoot = root.transform;
		walker.myAudioSource = player.GetComponent<AudioSource> ();
		gm.mg_AssaultGuns = new [] { gun.gameObject };
		// Two level positions with one objective each. Vector3.back * i puts index 1 at (0, 0,
		// -1), and the begin test expects the assault player there.
		for (int i = 0; i < 2; i++) {
			gm.mt_LevelPos.Add (Make ("LevelPos", scene.transform).transform);
			gm.mt_LevelPos [i].position = Vector3.back * i;
			gm.mlist_LevelObjectives.Add (Make ("Objective", scene.transform));
		}
		MissionScene.Fill (gm);

		GameObject level = Make ("Level2", scene.transform, typeof(LevelInfo));
		level.SetActive (false);
		// Player positions at z 0 and 10, animals at z 20 and 30.
		level.GetComponent<LevelInfo> ().AssaultInfo.m_Waves = new [] { Wave (level.transform, 0), Wave (level.transform, 10) };
		Make ("LevelManager", scene.transform, typeof(LevelManager)).GetComponent<LevelManager> ().mg_Levels = new [] { Make ("Level1", scene.transform), level };
		// The root is activated only after every reference is set, so Awake and Start see the full
		// layout. The half second lets start-up finish.
		scene.SetActive (true);
		Host.Run (0.5f);
		return gm;
	}

	/// <summary>
	/// The objective and its 150 reward show before Begin. After it the sniper stands on level
	/// position 0, and the level's animal holds that sniper as its player.
	/// </summary>
	[Fact]
	public void Begin_ShowsObjectiveThenPlacesTheGunAndGivesAnimalsThePlayer ()
	{
		GameManager gm = Mission ();
		Assert.Equal ("Hunt the deer with a head shot", InGameUIHandler._instance.Text_Objective.text);
		Assert.Equal ("150", InGameUIHandler._instance.Text_SuccessReward.text);

		InGameUIHandler._instance.OnBtnClick ("Btn_Begin");
		Host.Run (0.5f);

		Assert.Equal (GameManager.e_GameState.GamePlay, gm.m_GameState);
		Assert.True (gm.mlist_Snipers [0].activeSelf);
		Assert.Equal (gm.mt_LevelPos [0].position, gm.mlist_Snipers [0].transform.position);
		Assert.Same (gm.mlist_Snipers [0], gm.scr_LevelInfo.SniperInfo.mlist_Animals [0].mg_Player);
		Assert.Same (gm.spr_Scopes [0], gm.im_Scope.sprite);
		Assert.True (InGameUIHandler._instance.mg_Tuto [0].activeSelf);
		Assert.True (InGameUIHandler._instance.mg_Slider.activeSelf);
		Assert.False (InGameUIHandler._instance.mg_BtnZoom.activeSelf);
	}

	/// <summary>
	/// The reward reads 300 here against 150 in the sniper mission. The player stands on
	/// mt_LevelPos[1], and the sniper slider is hidden in favour of the zoom and reload buttons.
	/// </summary>
	[Fact]
	public void BeginOnAnAssaultLevel_PlacesTheAssaultGunOnlyInItsLevelWithZoomAndReloadButtons ()
	{
		GameManager gm = Assault ();
		Assert.Equal ("300", Hud.Text_SuccessReward.text);
		Begin ();
		Assert.True (gm.Is_Assault);
		Assert.Equal (gm.mt_LevelPos [1].position, gm.mlist_Assaults [0].transform.position);
		Assert.Same (gm.mlist_Assaults [0], AssaultMovement._instance.mg_CurrentPlayer);
		Assert.False (LevelManager._instance.mg_Levels [0].activeSelf);
		Assert.True (gm.mg_BtnReload.activeSelf && Hud.mg_BtnZoom.activeSelf && Hud.mg_Tuto [1].activeSelf);
		Assert.False (Hud.mg_Slider.activeSelf);
	}

	/// <summary>
	/// Shells are repointed to a counted template. Slider value 1 turns zoom on, shows the scope
	/// and hides the gun mesh. One loaded round takes the deer from 100 to 40 and empties the
	/// magazine. Within 0.5 s one shell is spawned and the reload moves 20 rounds in, leaving 180
	/// in reserve.
	/// </summary>
	[Fact]
	public void SniperZoomsAtSliderMax_FireSpendsARoundHitsAndEjectsAShell_EmptyMagazineReloadsFromReserve ()
	{
		Play ();
		genericShooter gun = genericShooter.myScript;
		GameObject prefabs = Make ("Prefabs", null);
		prefabs.SetActive (false);
		gun.shell = Make ("Shell", prefabs.transform, typeof(Rigidbody), typeof(Spawned));
		Spawned.Count = 0;
		ZoomSlider.myScript.MySlider.GetComponent<Slider> ().value = 1;
		Host.Run (0.5f);
		Assert.True (gun.Is_ZoomMode && gun.Scope.activeSelf);
		Assert.False (gun.GunMesh [0].GetComponent<MeshRenderer> ().enabled);

		Aim (-0.8f);
		gun.currentammo = 1;
		GameManager._instance.CheckFire (true);
		Host.Frame ();
		Assert.False (Hud.mg_Tuto [0].activeSelf);
		Assert.Equal (0, gun.currentammo);
		Assert.Equal (40, Deer.mf_HealthVal);
		Assert.Equal (gun.spreadAim, raycastfire._instance.inaccuracy);
		Host.Run (0.5f);
		Assert.Equal (1, Spawned.Count);
		Assert.Equal (20, gun.currentammo);
		Assert.Equal (180, gun.ammo);
	}

	/// <summary>
	/// Retracting while fire is held stops after one round (19 left). Bringing the gun back during
	/// an empty-magazine reload loads only once: 20 in, 180 in reserve.
	/// </summary>
	[Fact]
	public void SniperHeldFireStopsOnRetract_ReturnMidReloadTakesNoSecondMagazine ()
	{
		Play ();
		genericShooter gun = genericShooter.myScript;
		Aim (5);
		GameManager._instance.CheckFire (true);
		Host.Frame ();
		gun.SendMessage ("doRetract");
		Host.Run (1.5f);
		Assert.Equal (19, gun.currentammo);
		gun.SendMessage ("doNormal");
		GameManager._instance.CheckFire (false);
		gun.currentammo = 0;
		Host.Run (1f);
		gun.SendMessage ("doNormal");
		Host.Frame ();
		Assert.Equal ((20, 180), (gun.currentammo, gun.ammo));
	}

	/// <summary>
	/// Both counts at zero: holding fire only sets the empty sound as the clip, and the deer keeps
	/// 100.
	/// </summary>
	[Fact]
	public void SniperWithEmptyMagazineAndNoReserve_OnlyClicks ()
	{
		Play ();
		genericShooter gun = genericShooter.myScript;
		gun.currentammo = gun.ammo = 0;
		Host.Frame ();
		GameManager._instance.CheckFire (true);
		Host.SetButton ("Fire1", true);
		Host.Run (1f);
		Assert.False (gun.Is_Fire);
		Assert.Equal (0, gun.currentammo + gun.ammo);
		Assert.Same (gun.emptySound, gun.myAudioSource.clip);
		Assert.Equal (100, Deer.mf_HealthVal);
	}

	/// <summary>
	/// One part is renamed and retagged each frame. A species in the tag wins over an organ in the
	/// name, so ("Lungs", "Lion_Body") shows [Lion]. A dead animal's parts show no label.
	/// </summary>
	[Fact]
	public void AimLabel_NamesTheSpeciesByTagBeforeTheOrganByName_OnlyWhileAlive ()
	{
		Play ();
		GameObject p = Part (Deer, "Rock", "Untagged");
		foreach ((string name, string tag, string label) in new [] { ("Rock", "Untagged", ""), ("Lungs", "Lion_Body", "[Lion]"), ("Lungs", "Crocodile_Head", "[Crocodile]"), ("Deer_Brain", "Untagged", "[Brain]"), ("Heart", "Untagged", "[Heart]") }) {
			p.name = name;
			p.tag = tag;
			Host.Frame ();
			Assert.Equal (label, Hud.Text_DisplayName.text);
		}
		Deer.mf_HealthVal = 0;
		p.tag = "Deer_Body";
		Host.Frame ();
		Assert.Equal ("", Hud.Text_DisplayName.text);
	}

	/// <summary>
	/// With damage value 25 and weak points on, the first body hit leaves 40 and shows WK_1. A hit
	/// on a Lion_Body-tagged part then takes 25 (40 to 15). With the body hidden, a WK_1 hit takes
	/// 30 (100 to 70), drops it from the list and shows WK_2. A Player-tagged part gets no mark, an
	/// untagged one a BulletShot child, and WK_1 is destroyed within 0.25 s.
	/// </summary>
	[Fact]
	public void SniperShots_BodiesTakeDamage_WeakPointsTake30AndPassOn_UntaggedGetsAMark ()
	{
		Play ();
		AnimalBehaviour deer = Deer;
		raycastfire._instance.mf_DamgeVal = 25;
		GameManager._instance.scr_LevelInfo.SniperInfo.mb_WeakpointDino = true;
		GameObject p = Part (deer, "Flank", "Deer_Body"), wk1 = Part (deer, "WK_1", "Untagged"), wk2 = Part (deer, "WK_2", "Untagged");
		deer.mg_Wkpts.AddRange (new [] { wk1, wk2 });
		p.transform.position += Vector3.back;
		wk1.SetActive (false);
		wk2.SetActive (false);
		Fire ();
		Assert.Equal (40, deer.mf_HealthVal);
		Assert.True (wk1.activeSelf);
		p.tag = "Lion_Body";
		Fire ();
		Assert.Equal (15, deer.mf_HealthVal);

		p.SetActive (false);
		deer.mf_HealthVal = 100;
		Fire ();
		Assert.Equal (70, deer.mf_HealthVal);
		Assert.Equal (new [] { wk2 }, deer.mg_Wkpts);
		Assert.True (wk2.activeSelf);
		p.SetActive (true);
		p.tag = "Player";
		Fire ();
		Assert.Equal (0, p.transform.childCount);
		p.tag = "Untagged";
		Fire ();
		Transform mark = p.transform.GetChild (0);
		Assert.Equal ("BulletShot", mark.name);
		Assert.Equal (16.5f, mark.position.z, 3);
		Assert.Equal (70, deer.mf_HealthVal);
		Host.Run (0.25f);
		Assert.True (wk1 == null);
	}

	/// <summary>
	/// The first shot hits a Deer_Head part. The part is then untagged, so the later shots count by
	/// name alone. Each counter ends at 1 and the animal is stopped in Idle for the follow camera.
	/// Health stays 100; the organ test shows damage landing when the bullet enters the part.
	/// </summary>
	[Fact]
	public void SniperHeadAndOrganShots_CountAndStopTheAnimalForTheBulletFollow ()
	{
		Play ();
		raycastfire ray = raycastfire._instance;
		GameObject p = Part (Deer, "Eye", "Deer_Head");
		foreach (string name in new [] { "Eye", "Brain", "Heart", "Lungs" }) {
			p.name = name;
			Fire ();
			p.tag = "Untagged";
		}
		Assert.Equal (new [] { 1, 1, 1, 1 }, new [] { ray.mi_HeadShots, ray.mi_BrainShots, ray.mi_HeartShots, ray.mi_LungShots });
		Assert.Equal (AnimalBehaviour.e_AnimalState.Idle, Deer.m_AnimalState);
		Assert.False (Deer.mb_CanMove);
		Assert.True (CameraSmoothFollow._instance.GetComponent<Camera> ().enabled);
		Assert.Equal (100, Deer.mf_HealthVal);
	}

	/// <summary>
	/// A one-frame CheckFire pulse at default aim starts the bullet follow with FOV 15 and the gun
	/// not ready. The bullet is unparented by 0.8 s. The kill comes at time scale 0.5 with blood
	/// shown. The fade is full 2.4 s later, and after 0.6 s more time is back to 1, the bullet
	/// destroyed and the gun ready.
	/// </summary>
	[Fact]
	public void HeadShot_BulletFliesToTheHeadWithTheFollowCameraKillsInSlowMotionAndHandsBack ()
	{
		GameManager gm = Play ();
		genericShooter gun = genericShooter.myScript;
		GameManager._instance.CheckFire (true);
		Host.Frame ();
		GameManager._instance.CheckFire (false);
		CameraSmoothFollow follow = CameraSmoothFollow._instance;
		BulletControl bullet = follow.target.GetComponent<BulletControl> ();
		Assert.True (follow.GetComponent<Camera> ().enabled);
		Assert.Equal (15, follow.GetComponent<Camera> ().fieldOfView);
		Assert.False (gun.Is_ReadyShoot);
		Host.Run (0.8f);
		Assert.Null (bullet.transform.parent);
		Assert.Equal (CameraSmoothFollow.eCameraMode.CP3, follow.mMode);

		UntilDeerDies ();
		Assert.Equal (AnimalBehaviour.e_AnimalState.Died, Deer.m_AnimalState);
		Assert.True (Vector3.Distance (raycastfire._instance.hit.point, bullet.transform.position) < 1);
		Assert.Equal (0.5f, Time.timeScale);
		Assert.True (bullet.mg_BldParticle.activeSelf);
		Assert.Equal (S.LC, gm.m_GameState);
		Host.Run (2.4f);
		Assert.Equal (1, FadeInOut._instance.FadeImage.GetComponent<Image> ().color.a);
		Host.Run (0.6f);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (follow.GetComponent<Camera> ().enabled);
		Assert.True (bullet == null);
		Assert.True (gun.Is_ReadyShoot);
	}

	/// <summary>
	/// The trigger message is sent by hand, as if the flying bullet entered the heart; 0.2 s of
	/// flight first makes sure the followed bullet exists.
	/// </summary>
	[Fact]
	public void OrganShot_BulletEnteringTheOrganTaggedPartDealsItsDamage ()
	{
		GameManager gm = Play ();
		GameObject heart = Part (Deer, "Heart", "Deer_Heart");
		Fire ();
		Host.Run (0.2f);
		CameraSmoothFollow._instance.target.SendMessage ("OnTriggerEnter", heart.GetComponent<BoxCollider> ());
		Assert.Equal (0, Deer.mf_HealthVal);
		Assert.Equal (1, raycastfire._instance.mi_HeartShots);
		Assert.Equal (S.LC, gm.m_GameState);
	}

	/// <summary>
	/// The counters are preset so the payout can be traced. The level pays 1400 and lifts 100 coins
	/// to 1500; the lung count shows 2. After 6.5 s the play area has tweened to zero and level 2
	/// is unlocked.
	/// </summary>
	[Fact]
	public void LastKill_ShowsLevelComplete_ThenPaysShotsAndLevelIntoCoinsAndUnlocksTheNext ()
	{
		GameManager gm = Play ();
		raycastfire r = raycastfire._instance;
		r.mi_HeadShots = r.mi_BrainShots = r.mi_HeartShots = 1;
		r.mi_LungShots = 2;
		StaticVariables.mi_TotalCoins = 100;
		Deer.Apply_Damage (100, 0);
		Assert.Equal (S.LC, gm.m_GameState);
		Assert.Equal ("1", Hud.Text_CurrentTargets.text);
		Host.Run (6.5f);
		Assert.Equal (Vector3.zero, Hud.mg_PlayArea.Tween_Objs [0].transform.localScale);
		Assert.Equal (2, StaticVariables.mi_UnlockedLevels);
		Assert.Equal ("2", Hud.Text_Lungshots.text);
		Assert.Equal ("1400", Hud.Text_LevelRewards.text);
		Assert.Equal ("1500", Hud.Text_TotalRewards.text);
		Assert.Equal (1500, StaticVariables.mi_TotalCoins);
	}

	/// <summary>
	/// From level 1 with three levels open, nothing is unlocked and the unlock buttons stay. At
	/// level 20, with both gun strings equal to their reference strings, the count stays 20 and
	/// both buttons hide. Coins end at 150 + 3000 over the two calls.
	/// </summary>
	[Fact]
	public void LevelComplete_UnlocksOnlyFromTheHighestLevel_HidesUnlockButtonsOnceAllIsOpen ()
	{
		Mission ();
		StaticVariables.mi_UnlockedLevels = 3;
		Hud.Show_LCProperties ();
		Assert.Equal (3, StaticVariables.mi_UnlockedLevels);
		Assert.True (Hud.mg_BtnUAL.activeSelf && Hud.mg_BtnUAUp.activeSelf);

		StaticVariables.mi_CurrentLevel = StaticVariables.mi_UnlockedLevels = 20;
		StaticVariables.strUnlockedSnipers = StaticVariables.strUnlockedSniperRef;
		StaticVariables.strUnlockedAssaults = StaticVariables.strUnlockedAssaultRef;
		Hud.Show_LCProperties ();
		Assert.Equal (20, StaticVariables.mi_UnlockedLevels);
		Assert.False (Hud.mg_BtnUAL.activeSelf || Hud.mg_BtnUAUp.activeSelf);
		Assert.Equal (150 + 3000, StaticVariables.mi_TotalCoins);
	}

	/// <summary>
	/// ZoomMiltiplier 2 gives an aim FOV of 25, and the camera sits between 25 and 30 after 0.5 s
	/// with the pointer hidden. One shot shows 19 / 20 and takes the wave animal to 80. The reload
	/// button refills to 20 / 20 with 180 left, and a second zoom press brings the pointer back.
	/// </summary>
	[Fact]
	public void AssaultZoomButtonAimsCloser_FireSpendsARoundOnTheCount_ReloadButtonRefills ()
	{
		GameManager gm = Assault ();
		Begin ();
		GenericShooter_Assault gun = GenericShooter_Assault.myScript;
		gun.ZoomMiltiplier = 2;
		ZoomSlider.myScript.Btn_Zoom ();
		Host.Run (0.5f);
		Assert.Equal (25, gun.aimFOV);
		Assert.InRange (Camera.main.fieldOfView, 25, 30);
		Assert.False (gun.PointerOnScreen.activeSelf);
		gm.CheckFire (true);
		Host.Frame ();
		gm.CheckFire (false);
		Assert.Equal ("19 / 20", Hud.Text_BulletCount.text);
		Assert.Equal (80, gm.scr_LevelInfo.AssaultInfo.m_Waves [0].mlist_Dinos [0].mf_HealthVal);
		Host.Run (0.5f);
		Hud.OnBtnClick ("Btn_AssaultReload");
		Assert.Equal ("20 / 20", Hud.Text_BulletCount.text);
		Assert.Equal (180, gun.ammo);
		ZoomSlider.myScript.Btn_Zoom ();
		Host.Run (2f);
		Assert.True (gun.PointerOnScreen.activeSelf);
	}

	/// <summary>
	/// The assault version of the retract case: one round spent, then a reload started before the
	/// gun returns fills the magazine once.
	/// </summary>
	[Fact]
	public void AssaultHeldFireStopsOnRetract_ReturnMidReloadTakesNoSecondMagazine ()
	{
		GameManager gm = Assault ();
		Begin ();
		GenericShooter_Assault gun = GenericShooter_Assault.myScript;
		gm.CheckFire (true);
		Host.Frame ();
		gun.SendMessage ("doRetract");
		Host.Run (1f);
		Assert.Equal ("19 / 20", Hud.Text_BulletCount.text);
		Hud.OnBtnClick ("Btn_AssaultReload");
		gun.SendMessage ("doNormal");
		Host.Frame ();
		Assert.Equal ("20 / 20", Hud.Text_BulletCount.text);
		Assert.Equal (180, gun.ammo);
	}

	/// <summary>
	/// Key F, Fire1 and CheckFire are all held, so no input route fires with zero rounds.
	/// </summary>
	[Fact]
	public void AssaultWithEmptyMagazineAndNoReserve_DoesNotFire ()
	{
		GameManager gm = Assault ();
		Begin ();
		GenericShooter_Assault gun = GenericShooter_Assault.myScript;
		gun.currentammo = gun.ammo = 0;
		Host.Frame ();
		gm.CheckFire (true);
		Host.SetKey (KeyCode.F, true);
		Host.SetButton ("Fire1", true);
		Host.Run (0.5f);
		Assert.Same (gun.emptySound, gun.myAudioSource.clip);
		Assert.Equal (0, gun.currentammo + gun.ammo);
		Assert.Equal (100, gm.scr_LevelInfo.AssaultInfo.m_Waves [0].mlist_Dinos [0].mf_HealthVal);
	}

	/// <summary>
	/// The label needs a species prefix in the name: Brain shows nothing, Rex_Brain shows [Brain].
	/// Before the player has reached its spot, a body hit takes 20 without alerting. Afterwards the
	/// five shots alert the animal, count each kind once (Rex_Head counts as a head shot despite
	/// the Rex_Brain name) and bring health to 0.
	/// </summary>
	[Fact]
	public void AssaultHits_BodyByDamageValue_PartsBy100AndCount_TagsBeforeNames_AlertOnlyOnceReached ()
	{
		GameManager gm = Assault ();
		Begin ();
		RayCastFire_Assault ray = RayCastFire_Assault.myScript;
		AnimalBehaviour dino = gm.scr_LevelInfo.AssaultInfo.m_Waves [0].mlist_Dinos [0];
		GameObject p = Part (dino, "Brain", "Untagged");
		Host.Frame ();
		Assert.Equal ("", Hud.Text_DisplayName.text);
		p.name = "Rex_Brain";
		Host.Frame ();
		Assert.Equal ("[Brain]", Hud.Text_DisplayName.text);

		AssaultMovement._instance.mb_Reached = false;
		p.tag = "Rex_Body";
		ray.SendMessage ("fire");
		Assert.Equal (80, dino.mf_HealthVal);
		Assert.False (dino.mb_Alerted);
		AssaultMovement._instance.mb_Reached = true;
		foreach ((string name, string tag) in new [] { ("Rex_Brain", "Rex_Head"), ("Brain", "Untagged"), ("Rex_Brain", "Untagged"), ("Heart", "Untagged"), ("Lungs", "Untagged") }) {
			p.name = name;
			p.tag = tag;
			ray.SendMessage ("fire");
		}
		Assert.True (dino.mb_Alerted);
		Assert.Equal (new [] { 1, 1, 1, 1 }, new [] { ray.mi_HeadShots, ray.mi_BrainShots, ray.mi_HeartShots, ray.mi_LungShots });
		Assert.Equal (0, dino.mf_HealthVal);
	}

	/// <summary>
	/// Clearing wave 0 counts one target, activates wave 1 and gives its animal the player. By 0.7
	/// s the fade is full and the play area shrunk. By 5.5 s the player has reached wave 1's
	/// position. The last kill plus a manual target check completes the level, and one head shot
	/// then pays 800.
	/// </summary>
	[Fact]
	public void ClearedWave_FadesActivatesTheNextAndWalksThePlayerThere_LastWaveCompletesTheLevel ()
	{
		GameManager gm = Assault ();
		Begin ();
		LevelInfo.Waves[] w = gm.scr_LevelInfo.AssaultInfo.m_Waves;
		Assert.Equal ("2", Hud.Text_TtlTargets.text);
		Assert.False (w [1].mg_WaveObj.activeSelf);
		w [0].mlist_Dinos [0].Apply_Damage (100, 0);
		Assert.Equal ("1", Hud.Text_CurrentTargets.text);
		Assert.True (w [1].mg_WaveObj.activeSelf);
		Assert.Same (gm.mlist_Assaults [0], w [1].mlist_Dinos [0].mg_Player);
		Assert.False (AssaultMovement._instance.mb_Reached);
		Transform playArea = Hud.mg_PlayArea.Tween_Objs [0].transform;
		Host.Run (0.7f);
		Assert.Equal (1, FadeInOut._instance.FadeImage.GetComponent<Image> ().color.a);
		Assert.Equal (Vector3.zero, playArea.localScale);
		Host.Run (4.8f);
		Assert.True (AssaultMovement._instance.mb_Reached);
		Assert.Equal (Vector3.one, playArea.localScale);
		Assert.Equal (w [1].mt_PlayerPos.position, gm.mlist_Assaults [0].transform.position);

		w [1].mlist_Dinos [0].Apply_Damage (100, 0);
		gm.scr_LevelInfo.Check_LevelTargets ();
		Assert.Equal ("2", Hud.Text_CurrentTargets.text);
		Assert.Equal (S.LC, gm.m_GameState);
		RayCastFire_Assault.myScript.mi_HeadShots = 1;
		Host.Run (5.5f);
		Assert.Equal ("800", Hud.Text_LevelRewards.text);
	}

	/// <summary>
	/// Failing before Begin leaves the objective state. Two calls in play show the fail screen and
	/// pay 50 only once.
	/// </summary>
	[Fact]
	public void LevelFailed_OnlyFromPlay_ShowsTheFailScreenAndPaysFiftyOnce ()
	{
		GameManager gm = Mission ();
		gm.Call_LF ();
		Host.Run (2f);
		Assert.Equal (S.Objective, gm.m_GameState);
		Begin ();
		gm.Call_LF ();
		gm.Call_LF ();
		Host.Run (2f);
		Assert.Equal (S.LF, gm.m_GameState);
		Assert.Equal (Vector3.zero, Hud.mg_PlayArea.Tween_Objs [0].transform.localScale);
		Assert.Equal ("50", Hud.Text_LFRewards.text);
		Assert.Equal (50, StaticVariables.mi_TotalCoins);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresPlay_MenuFromPauseRestoresTime ()
	{
		GameManager gm = Play ();
		Hud.OnBtnClick ("Btn_Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (S.Pause, gm.m_GameState);
		Assert.True (Hud.mg_Pause.activeSelf);
		Hud.OnBtnClick ("Btn_Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (S.GamePlay, gm.m_GameState);
		Assert.False (Hud.mg_Pause.activeSelf);
		Hud.OnBtnClick ("Btn_Pause");
		Hud.OnBtnClick ("Btn_Menu");
		Assert.Equal (1, Time.timeScale);
	}

	/// <summary>
	/// Retry from pause restores time scale 1 first, so the fail transition can run within Host.Run
	/// and pay 50.
	/// </summary>
	[Fact]
	public void PauseRetry_FailsTheLevelWithTimeRunning ()
	{
		GameManager gm = Play ();
		Hud.OnBtnClick ("Btn_Pause");
		Hud.OnBtnClick ("Btn_PauseRetry");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Hud.mg_Pause.activeSelf);
		Host.Run (1f);
		Assert.Equal (S.LF, gm.m_GameState);
		Assert.Equal (50, StaticVariables.mi_TotalCoins);
	}

	/// <summary>
	/// Each exit goes through LoadingScene with its target in _sSceneToLoad. Only Next Level asks
	/// the menu to open the level list. The game manager is gone after the load.
	/// </summary>
	[Theory]
	[InlineData ("Btn_LFRetry", "Upgrade", false)]
	[InlineData ("Btn_NextLevel", "0_Menu", true)]
	[InlineData ("Btn_Menu", "0_Menu", false)]
	public void LeavingButtons_LoadTheirSceneThroughTheLoadingScene (string button, string next, bool levelList)
	{
		Play ();
		Hud.OnBtnClick (button);
		Host.Frame ();
		Assert.Equal ("LoadingScene", SceneManager.GetActiveScene ().name);
		Assert.Equal (next, StaticVariables._sSceneToLoad);
		Assert.Equal (levelList, StaticVariables.mb_ShowLevelsel);
		Assert.True (GameManager._instance == null);
	}

	/// <summary>
	/// Adds the camera filter switched off and gives the deer renderer a fresh material. The
	/// material is returned so tests can check it comes back after X-ray.
	/// </summary>
	static Material XRaySetup ()
	{
		Camera.main.gameObject.AddComponent<CameraFilterPack_Colors_Adjust_ColorRGB> ().enabled = false;
		return Deer.GetComponentInChildren<MeshRenderer> ().material = new Material ();
	}

	/// <summary>
	/// A full charge drains over 30 s: about half at 15 s, and off after 30.1 s with the filter off
	/// and the skin back. 10.1 s more refills it to 1.
	/// </summary>
	[Fact]
	public void XRay_ShowsAnimalsThroughWithTheFilterUntilDrainedIn30s_ThenRefillsIn10s ()
	{
		GameManager gm = Play ();
		Material skin = XRaySetup ();
		MeshRenderer look = Deer.GetComponentInChildren<MeshRenderer> ();
		Behaviour filter = Camera.main.GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB> ();
		Hud.OnBtnClick ("Btn_XRay");
		Assert.True (gm.mb_XRayOn && filter.enabled);
		Assert.Same (Deer.m_XRayMaterial, look.material);
		Host.Run (15f);
		Assert.Equal (0.5f, Hud.im_XRayFill.fillAmount, 1);
		Host.Run (15.1f);
		Assert.False (gm.mb_XRayOn || filter.enabled);
		Assert.Same (skin, look.material);
		Host.Run (10.1f);
		Assert.Equal (1, Hud.im_XRayFill.fillAmount);
	}

	/// <summary>
	/// At 0.4 charge the press only hides the tutorial. From full, 6 s on leaves 1 × (1 − 6/30) =
	/// 0.8, and switching off by hand holds that for 5 s. The next 12 s drain 0.8 × 12/30 = 0.32,
	/// leaving 0.48.
	/// </summary>
	[Fact]
	public void XRay_NeedsOverHalfCharge_SwitchedOffByHandKeepsItsCharge_WhichThenDrainsOver30s ()
	{
		GameManager gm = Play ();
		XRaySetup ();
		Hud.mg_XRayTuto.SetActive (true);
		Hud.im_XRayFill.fillAmount = 0.4f;
		Hud.OnBtnClick ("Btn_XRay");
		Assert.False (gm.mb_XRayOn || Hud.mg_XRayTuto.activeSelf);
		Hud.im_XRayFill.fillAmount = 1;
		Hud.OnBtnClick ("Btn_XRay");
		Host.Run (6f);
		Hud.OnBtnClick ("Btn_XRay");
		Host.Run (5f);
		Assert.False (gm.mb_XRayOn);
		Assert.Equal (0.8f, Hud.im_XRayFill.fillAmount, 2);
		Hud.OnBtnClick ("Btn_XRay");
		Host.Run (12f);
		Assert.Equal (0.48f, Hud.im_XRayFill.fillAmount, 2);
	}

	/// <summary>
	/// The level reward of 150 gains the 150 video reward. Both reward texts and the coins read
	/// 300, and the double-reward button hides.
	/// </summary>
	[Fact]
	public void DoubleReward_AddsTheVideoRewardToTheLevelRewardAndTheCoins ()
	{
		Play ();
		Deer.Apply_Damage (100, 0);
		Host.Run (7f);
		Assert.Equal ("150", Hud.Text_LevelRewards.text);
		Hud.Call_DbleRewardSuccess (150);
		Host.Run (2f);
		Assert.False (Hud.mg_BtnDbleReward.activeSelf);
		Assert.Equal ("300", Hud.Text_LevelRewards.text);
		Assert.Equal ("300", Hud.Text_TotalRewards.text);
		Assert.Equal (300, StaticVariables.mi_TotalCoins);
	}

	/// <summary>
	/// A second animal keeps the level going. A shot at aim 5 sets the deer running about 6 m in 1
	/// s toward ground-level destinations. Hits of 60 take 100 to 40, then 0, and later damage is
	/// ignored. It stays where it died with its agent off and is counted once, and shooting the
	/// body changes nothing.
	/// </summary>
	[Fact]
	public void AlertedAnimal_FleesOverTheGround_DiesOnceAtZeroAndIsCountedOnce ()
	{
		GameManager gm = Mission ();
		Animal (LevelManager._instance.mg_Levels [0].GetComponent<LevelInfo> ().SniperInfo.mg_AnimalsObj.transform, new Vector3 (5, 0, 20));
		Begin ();
		AnimalBehaviour deer = Deer;
		Aim (5);
		Fire ();
		Host.Run (1f);
		Assert.Equal (AnimalBehaviour.e_AnimalState.Run, deer.m_AnimalState);
		Assert.Equal (6, Vector3.Distance (new Vector3 (0, 0, 20), deer.transform.position), 1);
		Assert.Equal (0, deer.m_Agent.destination.y);
		deer.Apply_Damage (60, 4);
		Assert.Equal (40, deer.mf_HealthVal);
		deer.Apply_Damage (60, 4);
		deer.Apply_Damage (60, 4);
		Vector3 at = deer.transform.position;
		Host.Run (1f);
		Assert.Equal (0, deer.mf_HealthVal);
		Assert.Equal (6, deer.m_Animator.GetInteger ("AnimCount"));
		Assert.False (deer.m_Agent.enabled);
		Assert.Equal (at, deer.transform.position);
		Assert.Equal ("1", Hud.Text_CurrentTargets.text);
		deer.transform.position = new Vector3 (0, 0, 20);
		Aim (0);
		Fire ();
		Host.Run (3f);
		Assert.Equal ("1", Hud.Text_CurrentTargets.text);
		Assert.Equal (S.GamePlay, gm.m_GameState);
		Assert.Equal (AnimalBehaviour.e_AnimalState.Died, deer.m_AnimalState);
	}

	/// <summary>
	/// With the deer plus two animals held, nothing moves 1.5 s after the begin click (counting
	/// Begin's 1 s), and the first is running by 2.5 s. Once the second is killed, the third is
	/// released instead of it.
	/// </summary>
	[Fact]
	public void WaveBasedLevel_HoldsItsAnimalsFor2sThenReleasesTheLivingOneByOne ()
	{
		Mission ();
		LevelInfo info = LevelManager._instance.mg_Levels [0].GetComponent<LevelInfo> ();
		info.SniperInfo.mb_WaveBased = true;
		Animal (info.SniperInfo.mg_AnimalsObj.transform, new Vector3 (5, 0, 20));
		Animal (info.SniperInfo.mg_AnimalsObj.transform, new Vector3 (-5, 0, 20));
		Begin ();
		List<AnimalBehaviour> a = info.SniperInfo.mlist_Animals;
		Assert.Equal ("3", Hud.Text_TtlTargets.text);
		Host.Run (0.5f);
		Assert.False (a [0].mb_CanMove || a [1].mb_CanMove);
		Host.Run (1f);
		Assert.True (a [0].mb_CanMove);
		Assert.Equal (AnimalBehaviour.e_AnimalState.Run, a [0].m_AnimalState);
		Assert.False (a [1].mb_CanMove);
		a [1].Apply_Damage (100, 0);
		Host.Run (5f);
		Assert.True (a [2].mb_CanMove);
		Assert.False (a [1].mb_CanMove);
		Assert.Equal (AnimalBehaviour.e_AnimalState.Died, a [1].m_AnimalState);
	}

	/// <summary>
	/// A Safari level activates the jeep and parents the sniper to it. After a shot the jeep drives
	/// toward z -20, reaching about -2 within 1 s with the sniper at its position. A shot at aim 0
	/// holds it still during the bullet follow.
	/// </summary>
	[Fact]
	public void SafariVehicle_CarriesTheGunOnAShot_StopsForTheBulletFollow ()
	{
		GameManager gm = Mission ();
		LevelInfo info = LevelManager._instance.mg_Levels [0].GetComponent<LevelInfo> ();
		info.m_LevelType = LevelInfo.e_LevelType.Safari;
		info.mg_SafariVehicle = Make ("Jeep", null, typeof(VehicleHandler));
		info.mg_SafariVehicle.SetActive (false);
		VehicleHandler jeep = info.mg_SafariVehicle.GetComponent<VehicleHandler> ();
		jeep.mt_Destination = Make ("End", null).transform;
		jeep.mt_Destination.position = new Vector3 (0, 0, -20);
		Begin ();
		Assert.True (jeep.gameObject.activeSelf);
		Assert.Same (jeep.transform, gm.mlist_Snipers [0].transform.parent);
		Deer.mb_CanMove = false;
		Aim (5);
		Fire ();
		Host.Run (1f);
		Assert.Equal (-2, jeep.transform.position.z, 1);
		Assert.Equal (jeep.transform.position, gm.mlist_Snipers [0].transform.position);
		Aim (0);
		Fire ();
		Vector3 at = jeep.transform.position;
		Host.Run (0.5f);
		Assert.Equal (at, jeep.transform.position);
	}
}
