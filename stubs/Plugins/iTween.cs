// Stand-in for the iTween tweening plug-in: a small working tween engine, own code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only four ease types and three loop types exist here, while iTween has many more eases. An
	/// unknown name falls back through Pick to the default.
	/// </summary>
	public enum EaseType { linear, spring, easeOutBounce, easeInOutElastic }
	public enum LoopType { none, loop, pingPong }

	enum Method { ValueTo, MoveTo, MoveAdd, ScaleTo, ShakePosition, PunchScale }

	Method m_Method;
	Hashtable m_Args;
	EaseType m_Ease;
	LoopType m_Loop;
	float mf_Time, mf_Delay, mf_Elapsed, mf_From, mf_To, mf_LastEase;
	bool mb_Local, mb_Running, mb_Stopped, mb_Back;
	Vector3 m_Start, m_End;
	GameObject mg_UpdateTarget, mg_CompleteTarget;
	string m_OnUpdate, m_OnComplete;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable _hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		// An odd leftover argument is simply dropped here, whereas iTween logs an error and
		// returns null for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2)
			_hash [args [i]] = args [i + 1];
		return _hash;
	}

	public static void ValueTo (GameObject target, Hashtable args) { Launch (target, args, Method.ValueTo); }
	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, Method.MoveTo); }
	public static void MoveAdd (GameObject target, Hashtable args) { Launch (target, args, Method.MoveAdd); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, Method.ScaleTo); }
	public static void ShakePosition (GameObject target, Hashtable args) { Launch (target, args, Method.ShakePosition); }
	public static void PunchScale (GameObject target, Hashtable args) { Launch (target, args, Method.PunchScale); }

	public static void Stop (GameObject target)
	{
		if (target == null)
			return;
		foreach (iTween _tween in target.GetComponents<iTween> ()) {
			_tween.mb_Stopped = true;
			Destroy (_tween);
		}
	}

	static void Launch (GameObject target, Hashtable args, Method method)
	{
		if (target == null)
			return;
		Hashtable _args = new Hashtable (StringComparer.OrdinalIgnoreCase);
		if (args != null)
			foreach (DictionaryEntry _entry in args)
				_args [_entry.Key] = _entry.Value;

		iTween _tween = target.AddComponent<iTween> ();
		_tween.m_Method = method;
		_tween.m_Args = _args;
		_tween.mf_Time = Num (_args, "time", 1f);
		_tween.mf_Delay = Num (_args, "delay", 0f);
		_tween.mf_From = Num (_args, "from", 0f);
		_tween.mf_To = Num (_args, "to", 0f);
		_tween.mb_Local = _args ["islocal"] != null && Convert.ToBoolean (_args ["islocal"]);
		// With no easetype the stub eases linearly, whereas iTween defaults to easeOutExpo.
		_tween.m_Ease = Pick (_args ["easetype"], EaseType.linear);
		_tween.m_Loop = Pick (_args ["looptype"], LoopType.none);
		_tween.m_OnUpdate = _args ["onupdate"] as string;
		_tween.m_OnComplete = _args ["oncomplete"] as string;
		_tween.mg_UpdateTarget = (_args ["onupdatetarget"] as GameObject) ?? target;
		_tween.mg_CompleteTarget = (_args ["oncompletetarget"] as GameObject) ?? target;
	}

	static float Num (Hashtable args, string key, float def)
	{
		return args [key] == null ? def : Convert.ToSingle (args [key]);
	}

	static T Pick<T> (object value, T def) where T : struct
	{
		if (value is T)
			return (T)value;
		T _parsed;
		return value is string && Enum.TryParse ((string)value, true, out _parsed) ? _parsed : def;
	}

	Vector3 Axes (Vector3 def)
	{
		return new Vector3 (Num (m_Args, "x", def.x), Num (m_Args, "y", def.y), Num (m_Args, "z", def.z));
	}

	Vector3 Pos {
		get { return mb_Local ? transform.localPosition : transform.position; }
		set {
			if (mb_Local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	void Begin ()
	{
		mb_Running = true;
		foreach (iTween _other in GetComponents<iTween> ())
			if (_other != this && _other.mb_Running && !_other.mb_Stopped && _other.m_Method == m_Method)
				_other.Halt ();

		switch (m_Method) {
		case Method.MoveTo:
			m_Start = Pos;
			m_End = Axes (m_Args ["position"] is Vector3 ? (Vector3)m_Args ["position"] : m_Start);
			break;
		case Method.MoveAdd:
			m_Start = transform.position;
			m_End = transform.rotation * Axes (Vector3.zero);
			break;
		case Method.ScaleTo:
			m_Start = transform.localScale;
			m_End = Axes (m_Args ["scale"] is Vector3 ? (Vector3)m_Args ["scale"] : m_Start);
			break;
		case Method.ShakePosition:
			m_Start = Pos;
			m_End = Axes (Vector3.zero);
			break;
		case Method.PunchScale:
			m_Start = transform.localScale;
			m_End = Axes (Vector3.zero);
			break;
		}
	}

	void Halt ()
	{
		// A shake or punch handed over mid-way leaves the object at its start, not mid-swing.
		if (m_Method == Method.ShakePosition || m_Method == Method.PunchScale)
			Apply (1f);
		mb_Stopped = true;
		Destroy (this);
	}

	void Update ()
	{
		if (mb_Stopped)
			return;
		float _dt = Time.deltaTime;
		if (!mb_Running) {
			mf_Delay -= _dt;
			if (mf_Delay > 0f)
				return;
			_dt = -mf_Delay;
			Begin ();
		}
		mf_Elapsed += _dt;
		float _p = mf_Time > 0f ? Mathf.Clamp01 (mf_Elapsed / mf_Time) : 1f;
		Apply (mb_Back ? 1f - _p : _p);
		if (_p < 1f)
			return;

		Send (mg_CompleteTarget, m_OnComplete, null);
		if (m_Loop == LoopType.none || mf_Time <= 0f) {
			mb_Stopped = true;
			Destroy (this);
			return;
		}
		mf_Elapsed -= mf_Time;
		if (m_Loop == LoopType.pingPong)
			mb_Back = !mb_Back;
	}

	void Apply (float p)
	{
		float _e = p >= 1f ? 1f : (p <= 0f ? 0f : Ease (m_Ease, p));
		switch (m_Method) {
		case Method.ValueTo:
			Send (mg_UpdateTarget, m_OnUpdate, p >= 1f ? mf_To : (p <= 0f ? mf_From : mf_From + (mf_To - mf_From) * _e));
			break;
		case Method.MoveTo:
			Pos = Mix (m_Start, m_End, _e);
			break;
		case Method.MoveAdd:
			// Added step by step, so other movement of the object during the tween is kept.
			transform.position += m_End * (_e - mf_LastEase);
			mf_LastEase = _e;
			break;
		case Method.ScaleTo:
			transform.localScale = Mix (m_Start, m_End, _e);
			break;
		case Method.ShakePosition:
			float _left = 1f - p;
			Pos = p >= 1f ? m_Start : m_Start + new Vector3 (Jitter (m_End.x), Jitter (m_End.y), Jitter (m_End.z)) * _left;
			break;
		case Method.PunchScale:
			transform.localScale = p >= 1f ? m_Start : m_Start + m_End * Punch (p);
			break;
		}
	}

	static Vector3 Mix (Vector3 from, Vector3 to, float e)
	{
		if (e == 1f)
			return to;
		return e == 0f ? from : from + (to - from) * e;
	}

	static float Jitter (float amount)
	{
		return amount == 0f ? 0f : UnityEngine.Random.Range (-amount, amount);
	}

	// Rises to the full amount in the first 15%, then swings back and forth onto zero.
	static float Punch (float p)
	{
		if (p < 0.15f)
			return Mathf.Sin (Mathf.PI * p / 0.3f);
		float _u = (p - 0.15f) / 0.85f;
		return Mathf.Cos (3f * Mathf.PI * _u) * (1f - _u) * (1f - _u);
	}

	static float Ease (EaseType type, float p)
	{
		switch (type) {
		// These spring, bounce and elastic curves are the stub's own formulas and do not match
		// iTween's easing curves, so in-between values differ.
		case EaseType.spring:
			float _r = 1f - p;
			return 1f - Mathf.Cos (2.5f * Mathf.PI * p) * _r * _r * _r;
		case EaseType.easeOutBounce:
			float _s = p * p;
			return 1f - Mathf.Abs (Mathf.Cos (2.5f * Mathf.PI * _s)) * (1f - _s) * (1f - _s);
		case EaseType.easeInOutElastic:
			return p < 0.5f ? 0.5f * Wobble (2f * p) : 1f - 0.5f * Wobble (2f - 2f * p);
		default:
			return p;
		}
	}

	// Grows from 0 to 1 while swinging to either side of zero.
	static float Wobble (float u)
	{
		return u * u * u * Mathf.Cos (3f * Mathf.PI * (1f - u));
	}

	static void Send (GameObject target, string method, object value)
	{
		if (string.IsNullOrEmpty (method) || target == null)
			return;
		if (value == null)
			target.SendMessage (method, SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage (method, value, SendMessageOptions.DontRequireReceiver);
	}
}
