/*
 * Drives the game's scripts through the engine host and checks what players see. Helpers build
 * small scenes: the mission-1 sniper scene (Sniper), a bare camera rig (Rig), a lone player
 * (Walker) and a shake target (Shaker). The helpers feed mouse, key, touch, axis and tilt input
 * through the Host setters, then advance time with Frame or Run. Each test then asserts on aim
 * angles, field of view, transforms, UI values, timer text or the log lines gathered by GameTest.
 * A test also fails when any script logs an error, because GameTest checks for that on Dispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MissionScene;
using static UnityEngine.Host;
using static Xunit.Assert;
using State = GameManager.e_GameState;
using TT = TimerHandler.e_TimeType;
using TF = TimerHandler.e_TimeFormat;
using P = UnityEngine.RuntimePlatform;

public class ControlTests : GameTest
{
	/// <summary>
	/// These shorthands read the static singletons on every use, so they always point at the
	/// instances that the current test's scene registered.
	/// </summary>
	static CameraController S => CameraController.myScript;
	static CameraControllesAssaults A => CameraControllesAssaults.myScript;
	static InGameUIHandler Hud => InGameUIHandler._instance;
	static float Fov => CameraController._targetFieldOfView;
	/// <summary>
	/// The order is sniper X, sniper Y, assault X, assault Y, and every Rot() assertion below uses
	/// that order.
	/// </summary>
	static float[] Rot() => new[] { S.rotationX, S.rotationY, A.rotationX, A.rotationY };
	static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);
	/// <summary>
	/// Make builds the object with any extra component types, and then T is added and returned.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, params Type[] more) where T : Component => (T)Make(name, parent, more).AddComponent(typeof(T));

	// Mission 1 begun 0.25 s ago; aim limits ±90, zoom track 0.25..0.75, knob at 0.5.
	static GameManager Sniper()
	{
		// Besides building the scene, this helper narrows the zoom track and puts its knob
		// halfway, at y 0.5.
		var gm = Build();
		var zs = ZoomScript.myScript;
		zs.Height_Min = 0.25f;
		zs.Height_Max = 0.75f;
		zs.SliderObj.transform.position = V(0, 0.5f, 10);
		// The fade image starts clear so the Begin fade can be checked from a known alpha.
		FadeInOut._instance.FadeImage.GetComponent<Image>().color = Color.clear;
		Run(0.5f);
		Hud.OnBtnClick("Btn_Begin");
		Run(0.25f);
		// This is a chained assignment: the inner one sets both minimums to -90, and the outer one
		// sets both maximums to -(-90) = 90.
		S._maxXAngle = S._maxYAngle = -(S._minXAngle = S._minYAngle = -90);
		return gm;
	}

	// Main camera with both aim controllers (x ±10, y ±5), zoom slider, GameVar, GameManager in state s.
	static Transform Rig(State s = State.GamePlay)
	{
		GameObject root = Root("Rig");
		// GameManager is added disabled, and its state is written straight into m_GameState at
		// 425.
		Make("GM", root.transform, typeof(GameManager), typeof(GameVar)).GetComponent<GameManager>().enabled = false;
		Make("UI", root.transform, typeof(ZoomSlider), typeof(ZoomScript));
		GameObject cam = Make("Cam", root.transform, typeof(Camera), typeof(CameraController), typeof(CameraControllesAssaults));
		cam.tag = "MainCamera";
		root.SetActive(true);
		// Both controllers get the same limits: X from -10 to 10 here, and Y from -5 to 5 on the
		// next line.
		S._maxXAngle = A._maxXAngle = -(S._minXAngle = A._minXAngle = -10);
		S._maxYAngle = A._maxYAngle = -(S._minYAngle = A._minYAngle = -5);
		GameManager._instance.m_GameState = s;
		Frame();
		return cam.transform;
	}

	// Presses the mouse at the centre, drags by (dx, dy) and holds.
	static void Drag(float dx, float dy, int frames = 3)
	{
		// The button is released for one frame first. Input builds its down set as held minus last
		// frame's held, so without this the press below would not count as new.
		SetMouseButton(0, false);
		Frame();
		// (640, 360) is the centre of the default 1280 × 720 screen.
		SetMousePosition(V(640, 360));
		SetMouseButton(0, true);
		Frame();
		SetMousePosition(V(640 + dx, 360 + dy));
		// The drag is held for the given number of 1/60 s frames.
		Run(frames / 60f);
	}

	/// <summary>
	/// The key is held for exactly one frame, so GetKeyDown sees one press and the next Press
	/// toggles again.
	/// </summary>
	static void Press(KeyCode k)
	{
		SetKey(k, true);
		Frame();
		SetKey(k, false);
		Frame();
	}

	static void Finger(int id, TouchPhase phase, float x, float y)
	{
		// This replaces the whole touch list with this single finger.
		SetTouches(new Touch { fingerId = id, phase = phase, position = new Vector2(x, y) });
		Frame();
	}

	[Fact]
	public void MouseDragTurnsSniperCamera_ZTogglesScopeAnd40()
	{
		Sniper();
		Drag(128, 72, 60);
		// The drag is 128 × 72, a tenth of the screen in each direction, held for 60 frames.
		Equal(new[] { 13.5f, 6.75f }, new[] { S.rotationX, S.rotationY });
		// localEulerAngles wraps into 0..360, so a pitch of -6.75 reads as 360 - 6.75 = 353.25.
		InRange(S.transform.localEulerAngles.y, 10f, 13.5f);
		InRange(S.transform.localEulerAngles.x, 353.25f, 355f);
		// Z toggles the scope: the first press targets 45 and the second 40.
		Press(KeyCode.Z);
		Equal(45f, Fov);
		Press(KeyCode.Z);
		Equal(40f, Fov);
	}

	[Fact]
	public void Aim_StillOutsideGamePlayOrPaused_MouseClampsSniperYawAndPitch_AssaultPitch()
	{
		// First the Objective state, then GamePlay with timeScale 0: neither drags nor Z may move
		// any angle or the field of view.
		Camera view = Rig(State.Objective).GetComponent<Camera>();
		view.fieldOfView = 50;
		Drag(32, 0);
		Press(KeyCode.Z);
		GameManager._instance.m_GameState = State.GamePlay;
		Time.timeScale = 0;
		Drag(32, 0);
		Press(KeyCode.Z);
		Equal(new[] { 0f, 0f, 0f, 0f }, Rot());
		// The target stays at 60 while the camera keeps the 50 set above, because nothing eased
		// it.
		Equal(new[] { 60f, 50f }, new[] { Fov, view.fieldOfView });
		Time.timeScale = 1;
		// These drags cover the full screen in each direction, far past the ±10/±5 limits that Rig
		// set.
		Drag(1280, 720);
		Equal(new[] { 10.75f, 5.75f, 270f, 6.5f }, Rot());
		Drag(-1280, -720);
		Equal(new[] { -9.25f, -4.25f, 0f, -3.5f }, Rot());
	}

	[Fact]
	public void Fov_Eases20ASecondSnapsWithinOne()
	{
		Camera view = Rig().GetComponent<Camera>();
		// The assault controller is switched off, so only the sniper controller eases the camera.
		A.enabled = false;
		S._targetZoomVal = 45;
		ZoomScript.myScript.ZoomValue = 10;
		Press(KeyCode.Z);
		Equal(35f, Fov);
		float fov = view.fieldOfView;
		Run(0.5f);
		// The field of view is checked to 3 decimal places: 10 degrees in 0.5 s is the
		// 20-per-second rate.
		Equal(fov - 10, view.fieldOfView, 3);
		Run(1);
		Equal(35f, view.fieldOfView);
		Press(KeyCode.Z);
		Run(0.5f);
		Equal(40f, view.fieldOfView);
	}

	/// <summary>
	/// On Android the control scheme is expected to be 3 (touch).
	/// </summary>
	[Fact]
	public void Touch_DragsWithFingerThatBegan_TiltAddsWithinLimitsAndTurns()
	{
		SetPlatform(P.Android);
		Transform cam = Rig();
		Equal(3, GameVar.GameControlles);
		Finger(1, TouchPhase.Began, 640, 360);
		Finger(1, TouchPhase.Moved, 768, 1080);
		Equal(new[] { 27f, 8f, 27f, 8f }, Rot());
		Finger(1, TouchPhase.Moved, 768, -360);
		Equal(new[] { 27f, -3.5f, 27f, -2f }, Rot());
		// Finger 2 never began, so its move must leave all four angles as they were after finger
		// 1.
		Finger(2, TouchPhase.Moved, 0, 0);
		Equal(new[] { 27f, -3.5f, 27f, -2f }, Rot());
		InRange(cam.localEulerAngles.y, 0.5f, 27f);
		// Switching to scheme 2 makes the tilt from SetAcceleration steer the aim instead of
		// touch.
		GameVar.GameControlles = 2;
		SetAcceleration(V(-0.5f, -0.35f));
		Run(4 / 60f);
		Equal(new[] { 10.75f, -2f, 10.75f, -2f }, Rot());
		SetAcceleration(V(-1, 1));
		Run(1);
		Equal(new[] { -7f, 8f, -7f, 8f }, Rot());
		InRange(cam.localEulerAngles.y, 353f, 358f);
		InRange(cam.localEulerAngles.x, 352f, 358f);
		S.enabled = false;
		SetAcceleration(V(1, -1.35f));
		Run(1);
		InRange(cam.localEulerAngles.y, 5f, 13f);
	}

	[Fact]
	public void ZoomSliderDrag_SetsZoomValueAndScopeFov()
	{
		Sniper();
		var zs = ZoomScript.myScript;
		zs.Touch_Enable = true;
		// The press lands on the zoom track with Touch_Enable set. The knob moves to 0.625, a
		// quarter of the way along the 0.25..0.75 track from its middle.
		SetMousePosition(V(100, 450));
		SetMouseButton(0, true);
		Frame();
		Equal(new[] { 7f, 38f, 0.625f }, new[] { zs.ZoomValue, Fov, zs.SliderObj.transform.position.y });
		Frame();
		Equal(new[] { 11f, 34f }, new[] { zs.ZoomValue, Fov });
		// Releasing the button is expected to clear Touch_Enable.
		SetMouseButton(0, false);
		Frame();
		False(zs.Touch_Enable);
	}

	[Fact]
	public void SliderState_SetsAimFovHoldsCamera_OffTrackIgnored()
	{
		Sniper();
		var slider = ZoomSlider.myScript.MySlider.GetComponent<Slider>();
		var gun = genericShooter.myScript;
		gun.ZoomMiltiplier = 10;
		// The slider's middle value gives aimFOV 40 with ZoomMiltiplier 10, and value 1 gives 35
		// below.
		slider.value = 0.5f;
		ZoomSlider.myScript.SliderState(true);
		Equal(40f, gun.aimFOV);
		// While the slider state is on, dragging must not turn the camera.
		Drag(128, 72);
		Equal(0f, S.rotationX);
		slider.value = 1;
		ZoomSlider.myScript.SliderState(false);
		Equal(35f, gun.aimFOV);
		var z = ZoomScript.myScript;
		z.Touch_Enable = true;
		// y 700 is off the zoom track, so ZoomValue and the knob stay where they were.
		SetMousePosition(V(640, 700));
		Frame();
		Equal(new[] { 0f, 0.5f }, new[] { z.ZoomValue, z.SliderObj.transform.position.y });
	}

	// A player with camera, weapon animator and a footstep.
	static playercontroller Walker()
	{
		// The player sits under the camera, with the weapon's Animator under the camera, and has
		// one footstep clip 0.3 s long.
		GameObject root = Root("Walker");
		var p = Add<playercontroller>("Player", root.transform, typeof(CharacterController), typeof(AudioSource));
		p.mycamera = Make("Cam", p.transform).transform;
		p.weaponRoot = Make("WeaponRoot", p.mycamera, typeof(Animator)).transform;
		p.myAudioSource = p.GetComponent<AudioSource>();
		p.footSounds = new[] { new AudioClip { length = 0.3f } };
		root.SetActive(true);
		return p;
	}

	/// <summary>
	/// This reads the animator's "speed" float, which the tests use as the walking speed.
	/// </summary>
	static float Speed(playercontroller p) => p.weaponRoot.GetComponent<Animator>().GetFloat("speed");

	[Fact]
	public void Walk_FollowsCameraYawWithFootsteps()
	{
		var p = Sniper().mlist_Snipers[0].GetComponent<playercontroller>();
		// At yaw 90, forward is +x, so one second of full Vertical input should move about 4 units
		// along x and none along z.
		p.transform.rotation = Quaternion.Euler(0, 90, 0);
		SetAxis("Vertical", 1);
		Run(1);
		InRange(p.transform.position.x, 3.8f, 4.2f);
		InRange(p.transform.position.z, -0.1f, 0.1f);
		True(p.GetComponent<CharacterController>().enabled);
		Equal(4f, Speed(p), 2);
		Same(p.footSounds[0], p.myAudioSource.clip);
	}

	[Fact]
	public void Jump_OncePerIntervalThenGravityLands()
	{
		var p = Walker();
		SetButton("Jump", true);
		var takeoffs = new List<float>();
		// The loop watches height over 4 s of held Jump. A frame where the height leaves 0 after
		// being 0 is counted as a takeoff.
		for (float y = 0, last = 0; Time.time < 4; last = y) {
			Frame();
			y = p.transform.position.y;
			if (last == 0 && y > 0)
				takeoffs.Add(Time.time);
		}
		Equal(2, takeoffs.Count);
		// Two takeoffs are expected 1.6–1.9 s apart, even though Jump is held throughout.
		InRange(takeoffs[1] - takeoffs[0], 1.6f, 1.9f);
		SetButton("Jump", false);
		Run(0.5f);
		Equal(0f, p.transform.position.y);
	}

	[Fact]
	public void DisabledPlayer_ControllerOffUntilAutoMoveStepsToSpeed8_ZeroHitPointsDestroy()
	{
		var p = Walker();
		var cc = p.GetComponent<CharacterController>();
		// With isenabled off, the CharacterController and the footsteps stay off until mb_AutoMove
		// is set.
		p.isenabled = false;
		Run(1.2f);
		False(cc.enabled || p.myAudioSource.isPlaying);
		p.mb_AutoMove = true;
		Run(0.1f);
		True(cc.enabled && p.myAudioSource.isPlaying);
		Run(0.5f);
		InRange(Speed(p), 8f, 8.1f);
		p.gameObject.SendMessage("Damage", 60);
		Run(0.1f);
		// The check `p &&` relies on Unity's object truthiness: a destroyed component compares as
		// false, and that is what False(p) at 643 tests.
		True(p && p.hitpoints == 40);
		p.gameObject.SendMessage("Damage", 40);
		Run(0.1f);
		False(p);
	}

	[Fact]
	public void CameraTurn_TiltsGunAgainstIt()
	{
		Sniper();
		var w = genericShooter.myScript.GetComponent<weaponSway>();
		// The camera turns right for 10 frames, and the gun should tilt the other way, to a yaw
		// between 345 and 359.9.
		Drag(1280, 0, 10);
		InRange(w.Ytilt, 1, 15);
		InRange(w.transform.localEulerAngles.y, 345f, 359.9f);
	}

	static float Turn(weaponSway w, float yaw)
	{
		// The camera turns by yaw degrees in one frame, and the helper returns the tilt the sway
		// computed from it.
		w.myCamera.Rotate(0, yaw, 0);
		Frame();
		return w.Ytilt;
	}

	[Fact]
	public void Sway_TurnRateOver20Floored_ClampedTo15_ASixthAiming()
	{
		Transform cam = Make("Cam", null).transform;
		cam.eulerAngles = V(0, 180);
		var w = Add<weaponSway>("Gun", cam);
		w.myCamera = cam;
		Frame();
		// The expected results are: a half-degree turn gives 1, the turn back gives -2, and a
		// 10-degree turn hits the 15 cap.
		Equal(new[] { 1f, -2f, 15f }, new[] { Turn(w, 0.5f), Turn(w, -0.5f), Turn(w, 10) });
		w.doaim = true;
		// While aiming, the same 10-degree turns give ±2.5, which is a sixth of 15.
		Equal(new[] { 2.5f, -2.5f }, new[] { Turn(w, 10), Turn(w, -10) });
	}

	static Transform Shaker()
	{
		GameObject root = Root("Shake", typeof(CamShakeEffect));
		Transform t = root.GetComponent<CamShakeEffect>().TargetPlayer.transform;
		// The target's rest position is (1, 2, 3), and Shake compares against it.
		t.localPosition = V(1, 2, 3);
		root.SetActive(true);
		return t;
	}

	// Shake preset n, one frame: the axes the target left (1, 2, 3) on.
	static string Shake(Transform t, int n)
	{
		CamShakeEffect.myScript.CallEffect(n);
		Frame();
		Vector3 d = t.localPosition - V(1, 2, 3);
		// The result names each axis whose local position differs from the rest position, such as
		// "xy".
		return (d.x != 0 ? "x" : "") + (d.y != 0 ? "y" : "") + (d.z != 0 ? "z" : "");
	}

	[Fact]
	public void CallEffect_ShakesTargetAndBack_OnceASecond()
	{
		var t = Shaker();
		Equal("x", Shake(t, 1));
		Run(0.4f);
		// Only 0.4 s has passed since the first shake, so preset 2 is ignored and nothing moves.
		Equal("", Shake(t, 2));
		Run(0.6f);
		// After 0.6 s more, a full second has passed, and preset 2 now shakes y.
		Equal("y", Shake(t, 2));
	}

	[Fact]
	public void Presets_AxesAndTimes_OutOfRangeOnlyLocks()
	{
		var t = Shaker();
		// This lists the axes each preset n (0..9) moves on its first frame.
		string[] axes = { "", "x", "y", "xy", "xy", "xy", "xy", "x", "y", "" };
		for (int n = 0; n <= 9; n++) {
			Equal(axes[n], Shake(t, n));
			Run(0.22f);
			// After 0.22 s, only presets 1, 2, 7 and 8 are still away from rest.
			Equal(n == 1 || n == 2 || n == 7 || n == 8, t.localPosition != V(1, 2, 3));
			// Each round takes 0.22 + 0.8 = 1.02 s, just past the once-a-second lock.
			Run(0.8f);
		}
		// Preset 0 moves no axis, yet the preset 1 call right after it is still ignored.
		CamShakeEffect.myScript.CallEffect(0);
		Equal("", Shake(t, 1));
	}

	[Fact]
	public void Begin_FadesInAndOut_SwapsObjectiveForPlayArea()
	{
		Sniper();
		var fade = FadeInOut._instance.FadeImage.GetComponent<Image>();
		// Begin was pressed 0.25 s ago, so the fade is about halfway. It is fully opaque at 0.6 s
		// and clear again by 1.3 s.
		InRange(fade.color.a, 0.3f, 0.7f);
		Run(0.35f);
		Equal(1f, fade.color.a);
		Run(0.7f);
		Equal(0f, fade.color.a);
		Equal(Vector3.zero, Hud.mg_Objective.Tween_Objs[0].transform.localScale);
		Equal(Vector3.one, Hud.mg_PlayArea.Tween_Objs[0].transform.localScale);
	}

	[Fact]
	public void ShotNameRisesAndClears_ScratchFills_TutoButtonsClose()
	{
		Sniper();
		var shot = Hud.Text_ShotName;
		Hud.Show_ShotName("HEAD SHOT");
		// At 0.9 s the text is still shown, risen to y 50. By 1.1 s it is cleared and back at the
		// origin.
		Run(0.9f);
		Equal("HEAD SHOT", shot.text);
		Equal(50f, shot.transform.localPosition.y, 3);
		Run(0.2f);
		Equal("", shot.text);
		Equal(Vector3.zero, shot.transform.localPosition);
		Hud.Show_Scratch();
		Run(0.8f);
		Same(Hud.spr_scratches[0], Hud.im_Scratch.sprite);
		Equal(1f, Hud.im_Scratch.fillAmount);
		Hud.OnBtnClick("Btn_SniperTuto");
		// Both tutorial buttons are expected to close every tutorial page, including the one shown
		// just before.
		Hud.Show_Tuto(1, true);
		Hud.OnBtnClick("Btn_AssaultTuto");
		False(Hud.mg_Tuto[0].activeSelf || Hud.mg_Tuto[1].activeSelf);
	}

	[Fact]
	public void EffectSlideLoops_ButtonPressShrinksParentAndBounces()
	{
		GameObject root = Root("Canvas");
		Transform slide = Add<EffectSlide>("Slide", root.transform).transform, button = Make("Button", root.transform).transform;
		var click = Add<ButtonClickEffect>("Effect", button);
		root.SetActive(true);
		Run(2.5f);
		InRange(slide.localPosition.y, 74f, 75f);
		Run(3);
		InRange(slide.localPosition.y, 14f, 15f);
		// The press shrinks the button, the effect's parent, to about 0.91 after 0.1 s, and it is
		// back to one by 0.4 s.
		click.OnPointerDown(null);
		Run(0.1f);
		InRange(button.localScale.x, 0.9f, 0.92f);
		Run(0.3f);
		Equal(Vector3.one, button.localScale);
	}

	[Fact]
	public void PageAnim_TweensAwakeChildren_OutToZeroInToScale()
	{
		GameObject root = Root("Canvas");
		var page = Add<PageAnimHandler>("Page", root.transform);
		Transform a = Add<TweenHandler>("A", page.transform).transform, b = Add<TweenHandler>("B", page.transform).transform;
		// A's own scale of 2 is the scale it should tween back to.
		a.localScale = V(2, 2, 2);
		root.SetActive(true);
		page.Call_TweenOut();
		Run(0.4f);
		Equal(new[] { Vector3.zero, Vector3.zero }, new[] { a.localScale, b.localScale });
		page.Call_TweenIn();
		Run(0.4f);
		Equal(new[] { V(2, 2, 2), Vector3.one }, new[] { a.localScale, b.localScale });
		// "Late" is added after the page woke, so Call_TweenOut leaves it at scale one.
		b = Add<TweenHandler>("Late", page.transform).transform;
		page.Call_TweenOut();
		Run(0.4f);
		Equal(new[] { Vector3.zero, Vector3.one }, new[] { a.localScale, b.localScale });
	}

	// Quad 20 × 10 and a vertex at (5, 2.5): red of each vertex after the gradient, "?" if not opaque.
	static string Shade(Gradient g)
	{
		var h = new VertexHelper();
		// The inner vertex lies a quarter of the way up (2.5 of 10) and across (5 of 20). That is
		// why its expected red, 63, is about a quarter of 255.
		foreach (Vector3 p in new[] { V(0, 0), V(0, 10), V(20, 10), V(20, 0), V(5, 2.5f) })
			h.AddVert(new UIVertex { position = p });
		g.ModifyMesh(h);
		var v = new List<UIVertex>();
		h.GetUIVertexStream(v);
		// "?" marks a vertex that is not fully opaque. Vertices the gradient never touched keep
		// the all-zero default colour, so they show "0?".
		return string.Join(" ", v.ConvertAll(u => u.color.r + (u.color.a == 255 ? "" : "?")));
	}

	[Fact]
	public void Gradient_VerticalBlackBottomToWhiteTop()
	{
		Equal("0 255 255 0 63", Shade(Add<Gradient>("Label")));
	}

	[Fact]
	public void Gradient_HorizontalOffset_SkipsDisabledOrEmpty()
	{
		var g = Add<Gradient>("Label");
		g.GradientType = Gradient.Type.Horizontal;
		Equal("0 0 255 255 63", Shade(g));
		g.Offset = 0.5f;
		// An offset of 0.5 shifts the ramp so that the far edge reaches only about half, 127.
		Equal("0 0 127 127 0", Shade(g));
		g.GradientType = Gradient.Type.Vertical;
		Equal("0 127 127 0 0", Shade(g));
		g.ModifyMesh(new VertexHelper());
		g.enabled = false;
		Equal("0? 0? 0? 0? 0?", Shade(g));
	}

	static TimerHandler Timer(TF format, float seconds, TT type = TT.Decrement)
	{
		var t = Add<TimerHandler>("Timer");
		Fill(t);
		t.m_TimeType = type;
		t.m_TimeFormat = format;
		t.TimeInSec = seconds;
		t.TimerCanRun = true;
		return t;
	}

	/// <summary>
	/// Countdown from 1.5 s: 1.25 s left shows "00:02", which means rounding up. 1.0 s left shows
	/// "00:01", zero shows "00:00", and the next frame stops the timer.
	/// </summary>
	[Fact]
	public void Countdown_RoundsSecondsUp_StopsAtZero()
	{
		var t = Timer(TF.MM_SS, 1.5f);
		Frame(0.25f);
		Equal("00:02", t.Text_Timer.text);
		Frame(0.25f);
		Equal("00:01", t.Text_Timer.text);
		Frame(1);
		Equal("00:00", t.Text_Timer.text);
		Frame(1);
		False(t.TimerCanRun);
	}

	[Fact]
	public void Formats_CountUp_FromZeroStopsWithRevive()
	{
		TimerHandler[] t = { Timer(TF.SS, 65.5f), Timer(TF.SS_MS, 65.5f), Timer(TF.MM_SS, 65.5f), Timer(TF.MM_SS_MS, 65.5f),
			Timer(TF.Auto, 65.5f), Timer(TF.Auto, 30.5f), Timer(TF.MM_SS, 59.5f, TT.Increment), Timer(TF.MM_SS, 0, TT.Increment) };
		Frame(0.25f);
		// 65.5 - 0.25 = 65.25 rounds up to 66 s, which is 1 min 6 s. SS drops the minutes and
		// shows "06". Counting up from 59.5 gives 59.75, which shows "01:00".
		Equal(new[] { "06", "06:50s", "01:06", "01:06:50s", "01:06:50s", "31:50s", "01:00", "" }, Array.ConvertAll(t, x => x.Text_Timer.text));
		Equal(new[] { true, false }, new[] { t[6].TimerCanRun, t[7].TimerCanRun });
		// The timer that counts up from zero shows nothing, stops, and logs this as the only log
		// line.
		Equal(new[] { "---- Call Revive" }, m_Log);
	}

	[Fact]
	public void KeyB_PushesBrainPartsWithGravity()
	{
		GameObject head = Root("Head");
		var b = Add<BrainExplosion>("Brain", head.transform);
		b.mg_BrainObj = b.gameObject;
		Rigidbody[] parts = { Add<Rigidbody>("L", b.transform), Add<Rigidbody>("R", b.transform) };
		parts[0].useGravity = parts[1].useGravity = false;
		head.SetActive(true);
		Frame();
		SetKey(KeyCode.B, true);
		// Two frames with B held should unparent the brain and push each part, with gravity on.
		Run(2 / 60f);
		Null(b.transform.parent);
		foreach (Rigidbody r in parts)
			True(r.useGravity && r.GetAccumulatedForce() != Vector3.zero);
	}

	[Fact]
	public void RotateObject_SpinsAboutUpAtSpeed_ZAxisFlagUnused()
	{
		RotateObject a = Add<RotateObject>("A"), z = Add<RotateObject>("Z");
		a.RoteationSpeed = z.RoteationSpeed = 90;
		z.mb_ZAxis = true;
		Run(0.5f);
		// 90 degrees per second for 0.5 s gives a yaw of 45. mb_ZAxis is expected to make no
		// difference.
		Equal(45f, a.transform.eulerAngles.y, 2);
		Equal(a.transform.eulerAngles, z.transform.eulerAngles);
	}

	[Fact]
	public void DestroyGameObject_DestroysListOnEachEnable()
	{
		GameObject root = Root("Root"), x = Make("X", null), y = Make("Y", null);
		Add<DestroyGameObject>("D", root.transform).DelObj = new[] { x, y };
		root.SetActive(true);
		Frame();
		False(x || y);
		// Re-enabling runs the destroy list again on objects already gone. The test passes only if
		// that logs no error.
		root.SetActive(false);
		root.SetActive(true);
		Frame();
	}

	[Fact]
	public void Shell_ClinksWhenQuiet_GoneAfterWaitTime()
	{
		GameObject root = Root("Shell", typeof(shell));
		var s = root.GetComponent<shell>();
		s.shellsounds = new[] { new AudioClip { length = 0.5f } };
		root.SetActive(true);
		Frame();
		root.SendMessage("OnCollisionEnter", new Collision());
		// The first hit plays the clip. The hit 0.2 s later must not restart it, so its time stays
		// near 0.2.
		Same(s.shellsounds[0], s.myAudioSource.clip);
		Run(0.2f);
		root.SendMessage("OnCollisionEnter", new Collision());
		InRange(s.myAudioSource.time, 0.19f, 0.25f);
		// The shell still exists at 1.9 s and is gone by 2.1 s.
		Run(1.7f);
		True(root);
		Run(0.2f);
		False(root);
	}

	[Fact]
	public void Start_SetsQualityControlsAndLayer9Cull()
	{
		SetGraphicsMemory(1024);
		GameObject root = Root("Settings", typeof(Camera), typeof(QualitySettingsInGame), typeof(GameVar), typeof(CameraRenderingScript));
		root.tag = "MainCamera";
		root.SetActive(true);
		Frame();
		// With 1024 MB, quality level 3 and scheme 1 are expected. Only layer 9 gets a cull
		// distance (70).
		float[] cull = root.GetComponent<Camera>().layerCullDistances;
		Equal(new[] { 3f, 1f, 0f, 70f, 0f }, new[] { QualitySettings.GetQualityLevel(), GameVar.GameControlles, cull[8], cull[9], cull[10] });
	}

	[Fact]
	public void QualityByMemory_ControlsByPlatformOrTestFlag()
	{
		// The memory thresholds are: 512 MB gives level 0, 513 gives 3, and 1025 gives 5.
		foreach ((int mb, int level) in new[] { (512, 0), (513, 3), (1025, 5) }) {
			SetGraphicsMemory(mb);
			Add<QualitySettingsInGame>("Q");
			Frame();
			Equal(level, QualitySettings.GetQualityLevel());
		}
		// Android gives scheme 3 and iPhone gives 1. Another platform gives 3 only with Is_Test
		// set.
		foreach ((P p, bool test, int controls) in new[] { (P.Android, false, 3), (P.IPhonePlayer, false, 1), (P.LinuxPlayer, true, 3) }) {
			SetPlatform(p);
			Add<GameVar>("V").Is_Test = test;
			Frame();
			Equal(controls, GameVar.GameControlles);
		}
	}

	[Fact]
	public void SampleScripts_LogTheirLines()
	{
		Add<Test_Int>("T");
		Frame();
		var p = Add<MyPartialClass>("P");
		p.Test1(1);
		p.Test2(2);
		foreach (string ns in new[] { "mynamespaceA", "mynamespaceB" }) {
			// Both namespaces declare a class named firstclass, so each is fetched by name and its
			// oneclass method is invoked on a new instance.
			Type t = typeof(GameManager).Assembly.GetType(ns + ".firstclass");
			t.GetMethod("oneclass").Invoke(Activator.CreateInstance(t), null);
		}
		Equal(new[] { "**** INT :::: 40", "**** STR :::: how", "---- Multiplication Res :::: 40", "---- Addition Res :::: hai hello", "---- P1 ::::1", "---- P2 ::::2", "----1111111", "----22222222222" }, m_Log);
	}
}
