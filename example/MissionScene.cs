/*
 * Builds the mission 1 sniper scene in code and returns its GameManager. Make creates named child
 * objects with components, and Fill puts a placeholder into each empty public field of a script.
 * Fill skips fields that already hold an object, so every builder wires the fields it cares about
 * first. Build assembles the HUD, the manager, the sniper and the level under an inactive Scene
 * root, then switches the roots on.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part for the sniper scene of mission 1: makes the objects the Unity scene would
/// hold, with blank placeholders for art, and wakes them in the scene's order.
/// </summary>
public static class MissionScene
{
	/// <summary>
	/// A null parent makes a root object. Passing false to SetParent leaves the new object's local
	/// position, rotation and scale at their defaults.
	/// </summary>
	public static GameObject Make (string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent, false);
		foreach (Type t in components)
			go.AddComponent (t);
		return go;
	}

	// Placeholders for every empty public field: a child object for scene objects, a blank asset for art.
	public static void Fill (Component script)
	{
		// Fields that already hold a non-null Object are kept. Fields of types not matched below,
		// such as arrays, numbers or other game scripts, stay as they are.
		foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue (script) as UnityEngine.Object != null)
				continue;
			Type t = f.FieldType;
			if (t == typeof(GameObject))
				f.SetValue (script, Make (f.Name, script.transform));
			else if (t == typeof(Transform))
				f.SetValue (script, Make (f.Name, script.transform).transform);
			else if (t == typeof(PageAnimHandler))
				f.SetValue (script, Make ("Tween", Make (f.Name, script.transform, t).transform, typeof(TweenHandler)).GetComponentInParent<PageAnimHandler> ());
			else if (typeof(Component).IsAssignableFrom (t) && t.Namespace != null && t.Namespace.StartsWith ("UnityEngine"))
				f.SetValue (script, Make (f.Name, script.transform, t).GetComponent (t));
			else if (t == typeof(Sprite) || t == typeof(Texture) || t == typeof(Material) || t == typeof(AudioClip))
				f.SetValue (script, Activator.CreateInstance (t));
		}
	}

	/// <summary>
	/// The object is switched off before the components are added, so their scripts wait to wake.
	/// It stays off until Build switches it on.
	/// </summary>
	public static GameObject Root (string name, params Type[] components)
	{
		GameObject go = Make (name, null);
		go.SetActive (false);
		foreach (Type t in components)
			go.AddComponent (t);
		foreach (Component c in go.GetComponents<MonoBehaviour> ())
			Fill (c);
		return go;
	}

	public static AnimationClip Clip (Animation anim, string name, float length)
	{
		AnimationClip clip = new AnimationClip { length = length };
		anim.AddClip (clip, name);
		return clip;
	}

	public static GameManager Build ()
	{
		GameObject sound = Root ("Sound_Manager", typeof(Sound_Manager));
		GameObject ads = Root ("AdManager", typeof(AdManager));
		GameObject scene = Make ("Scene", null);
		scene.SetActive (false);

		GameObject ui = Make ("InGameUI", scene.transform, typeof(InGameUIHandler), typeof(FadeInOut), typeof(ZoomSlider), typeof(ZoomScript));
		InGameUIHandler hud = ui.GetComponent<InGameUIHandler> ();
		hud.ms_LvlObjmsgs = new [] { "Hunt the deer with a head shot" };
		hud.mg_Tuto = new [] { Make ("SniperTuto", ui.transform), Make ("AssaultTuto", ui.transform) };
		hud.spr_scratches = new [] { new Sprite () };
		// These GameObject fields need an Image and a Slider on them, which the bare objects Fill
		// makes would lack.
		ui.GetComponent<FadeInOut> ().FadeImage = Make ("Fade", ui.transform, typeof(Image));
		ui.GetComponent<ZoomSlider> ().MySlider = Make ("Slider", ui.transform, typeof(Slider));
		foreach (Component c in ui.GetComponents<MonoBehaviour> ())
			Fill (c);

		GameObject manager = Make ("GameManager", scene.transform, typeof(GameManager), typeof(GameVar), typeof(AssaultMovement), typeof(MapCanvasController));
		GameManager gm = manager.GetComponent<GameManager> ();
		gm.mg_SniperObj = Make ("Snipers", scene.transform);
		GameObject gun = BuildSniper (gm.mg_SniperObj.transform);
		gm.mg_SniperGuns = new [] { gun };
		gm.mt_LevelPos.Add (Make ("LevelPos1", scene.transform).transform);
		gm.mlist_LevelObjectives.Add (Make ("Objective1", scene.transform));
		gm.mlist_LevelObjectives [0].SetActive (false);
		gm.spr_Scopes = new [] { new Sprite () };
		Fill (gm);

		GameObject follow = Make ("FollowCamera", scene.transform, typeof(Camera), typeof(CameraSmoothFollow));
		follow.GetComponent<Camera> ().enabled = false;

		LevelManager levels = Make ("LevelManager", scene.transform, typeof(LevelManager)).GetComponent<LevelManager> ();
		levels.mg_Levels = new [] { BuildLevel (scene.transform) };

		// Activation order sets wake order: the sound and ad managers wake before any script under
		// Scene.
		sound.SetActive (true);
		ads.SetActive (true);
		scene.SetActive (true);
		return gm;
	}

	static GameObject BuildLevel (Transform parent)
	{
		GameObject level = Make ("Level1", parent, typeof(LevelInfo));
		level.SetActive (false);
		LevelInfo info = level.GetComponent<LevelInfo> ();
		info.SniperInfo.mg_AnimalsObj = Make ("Animals", level.transform);
		GameObject deer = Make ("Deer", info.SniperInfo.mg_AnimalsObj.transform, typeof(AnimalBehaviour), typeof(UnityEngine.AI.NavMeshAgent), typeof(Animator));
		deer.transform.position = new Vector3 (0, 0, 20);
		AnimalBehaviour animal = deer.GetComponent<AnimalBehaviour> ();
		animal.m_Animator = deer.GetComponent<Animator> ();
		animal.m_Agent = deer.GetComponent<UnityEngine.AI.NavMeshAgent> ();
		animal.mf_WalkSpeed = 3;
		animal.mf_RunSpeed = 6;
		// Fill is what creates the blood projector, so the projector can only be hidden after Fill
		// runs.
		Fill (animal);
		animal.mg_BloodProjector.SetActive (false);
		// With the deer unmoved at (0, 0, 20), this unit head box spans y 1.1 to 2.1 and z 19.5 to
		// 20.5. A ray from the sniper camera at (0, 1.6, 0) straight along +z hits it at distance
		// 19.5. The same ray passes over the body box, whose top is at y 1.3.
		BoxCollider head = Make ("Head", deer.transform, typeof(BoxCollider), typeof(MeshRenderer)).GetComponent<BoxCollider> ();
		head.tag = "Deer_Head";
		head.transform.localPosition = new Vector3 (0, 1.6f, 0);
		BoxCollider body = Make ("Body", deer.transform, typeof(BoxCollider), typeof(MeshRenderer)).GetComponent<BoxCollider> ();
		body.tag = "Deer_Body";
		body.transform.localPosition = new Vector3 (0, 0.8f, 0);
		body.size = new Vector3 (1, 1, 2);
		return level;
	}

	static GameObject BuildSniper (Transform parent)
	{
		GameObject player = Make ("Sniper1", parent, typeof(CharacterController), typeof(playercontroller), typeof(AudioSource));
		player.SetActive (false);
		GameObject cam = Make ("MainCamera", player.transform, typeof(Camera), typeof(CameraController));
		// Camera.main finds this camera by its tag, but not while Sniper1, which is created
		// inactive, is switched off.
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3 (0, 1.6f, 0);
		cam.GetComponent<CameraController> ()._targetZoomVal = 45;
		GameObject rayfirer = Make ("RayFirer", cam.transform, typeof(raycastfire));
		Fill (rayfirer.GetComponent<raycastfire> ());
		rayfirer.GetComponent<raycastfire> ().impactnormal.SetActive (false);

		GameObject root = Make ("WeaponRoot", cam.transform, typeof(Animator));
		GameObject gun = Make ("Gun", root.transform, typeof(genericShooter), typeof(weaponSway), typeof(Animation), typeof(AudioSource));
		genericShooter shooter = gun.GetComponent<genericShooter> ();
		Animation anim = gun.GetComponent<Animation> ();
		// Play takes these names. At speed 1, fire lasts 0.3 s, reload 2 s and ready 0.5 s.
		shooter.fireAnim = Clip (anim, "Fire", 0.3f);
		shooter.reloadAnim = Clip (anim, "Reload", 2f);
		shooter.readyAnim = Clip (anim, "Ready", 0.5f);
		shooter.myAudioSource = gun.GetComponent<AudioSource> ();
		shooter.player = player.transform;
		shooter.weaponRoot = root.transform;
		shooter.rayfirer = rayfirer.transform;
		shooter.weaponcamera = Make ("WeaponCamera", cam.transform, typeof(Camera)).GetComponent<Camera> ();
		shooter.GunMesh = new [] { Make ("GunMesh", gun.transform, typeof(MeshRenderer)) };
		shooter.Hands = Make ("Hands", gun.transform, typeof(SkinnedMeshRenderer));
		shooter.shell = Make ("Shell", gun.transform, typeof(Rigidbody));
		shooter.shell.SetActive (false);
		shooter.Bullet = Make ("Bullet", gun.transform, typeof(MeshRenderer), typeof(BulletControl));
		shooter.Bullet.SetActive (false);
		Fill (shooter.Bullet.GetComponent<BulletControl> ());
		shooter.BulletPosition = Make ("BulletPosition", cam.transform).transform;
		shooter.CameraPosition = new [] { Make ("CamPos0", cam.transform).transform, Make ("CamPos1", cam.transform).transform };
		shooter.spreadNormal = 0.01f;
		shooter.spreadAim = 0.005f;
		shooter.DelayForShoot = 0.5f;
		shooter.Is_ReadyShoot = true;
		// Fill comes after the hand wiring and before the muzzle line, since muzzle is one of the
		// placeholders Fill makes.
		Fill (shooter);
		shooter.muzzle.gameObject.AddComponent<ParticleSystem> ();
		gun.GetComponent<weaponSway> ().myCamera = cam.transform;

		playercontroller walker = player.GetComponent<playercontroller> ();
		walker.mycamera = cam.transform;
		walker.weaponRoot = root.transform;
		walker.myAudioSource = player.GetComponent<AudioSource> ();
		walker.footSounds = new [] { new AudioClip { length = 0.3f } };
		// Returns the gun rather than the player; Build stores it as the only entry of
		// mg_SniperGuns.
		return gun;
	}
}
