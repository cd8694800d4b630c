// Stand-in for Unity's player loop: life cycle by method name, Invoke, coroutines, Destroy, Instantiate and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour m_Owner;
			public string m_Method;
			public float m_Time;
		}

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<(float, Object)> s_Destroys = new List<(float, Object)>();
		internal static List<Invocation> s_Invokes = new List<Invocation>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static string s_PendingScene;
		static float s_FixedTime;

		const BindingFlags k_Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Find(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Behaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(k_Flags))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return s_Methods[(type, name)] = found;
		}

		static void Run(MethodInfo m, object target, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static bool Call(Behaviour b, string name)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return false;
			Run(m, b, null);
			return true;
		}

		internal static bool CallWithValue(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0) { Run(m, mb, null); return true; }
			Type pt = ps[0].ParameterType;
			if (value is IConvertible && !pt.IsInstanceOfType(value) && (pt.IsPrimitive || pt.IsEnum))
				value = pt.IsEnum ? Enum.ToObject(pt, Convert.ToInt32(value)) : Convert.ChangeType(value, pt);
			Run(m, mb, new[] { value });
			return true;
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake"); }
			if (b.m_Enabled && !b.m_OnEnabled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
			{
				b.m_OnEnabled = true;
				Call(b, "OnEnable");
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.m_OnEnabled) return;
			b.m_OnEnabled = false;
			Call(b, "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is Behaviour b) || b.m_Destroyed) continue;
				if (active) Wake(b);
				else
				{
					Disable(b);
					foreach (Coroutine co in s_Coroutines) if (co.m_Owner == (object)b) co.m_Done = true;
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.gameObject.m_ActiveSelf) ActiveChanged(child.gameObject, active);
		}

		// What Unity's serializer leaves in a fresh component: empty lists, arrays and strings, new [Serializable] objects.
		internal static void SetSerializedDefaults(object o, int depth = 0)
		{
			// Nested [Serializable] objects are created down to five levels below the component,
			// but those at the fifth level keep null strings, lists and objects, whereas Unity's
			// serializer fills them down to its depth limit of 10.
			if (depth > 4 || IsEngineType(o.GetType())) return;
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				if (f.GetValue(o) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(o, "");
				else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
				else if (IsSerializableClass(t))
				{
					object v = Activator.CreateInstance(t);
					SetSerializedDefaults(v, depth + 1);
					f.SetValue(o, v);
				}
			}
		}

		static bool IsEngineType(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
		static bool IsSerializableClass(Type t) => t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && !IsEngineType(t) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(k_Flags))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
						yield return f;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// An object that is neither a GameObject nor a component gets a memberwise copy, so
			// its lists, arrays and nested objects are shared with the original and its name gets
			// no (Clone) suffix, unlike Unity's Instantiate, which copies serialized data into new
			// containers and appends (Clone).
			if (src == null) return original.Copy();
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject copy = CopyTree(src, null, map, pairs);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
			copy.SetActive(src.m_ActiveSelf);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.m_ActiveSelf = parent != null && src.m_ActiveSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.m_GameObject = go;
				if (n is Behaviour nb) nb.m_Enabled = ((Behaviour)c).m_Enabled;
				go.m_Components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in src.transform.m_Children) CopyTree(child.gameObject, t, map, pairs);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(k_Flags))
					if (IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField)))
						if (!f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
							f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string) return v;
			if (v is Object) return map.TryGetValue(v, out object n) ? n : v;
			if (v is Array a)
			{
				Array c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) c.Add(Remap(e, map));
				return c;
			}
			if (IsSerializableClass(v.GetType()))
			{
				object c = Activator.CreateInstance(v.GetType());
				CopyFields(v, c, map);
				return c;
			}
			return v;
		}

		internal static void Step(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator e = co.m_Stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.m_Done = true; return; }
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) co.m_Done = true;
					continue;
				}
				if (e.Current is IEnumerator sub) { co.m_Stack.Push(sub); continue; }
				co.m_Wait = e.Current;
				co.m_Frame = Time.frameCount;
				if (e.Current is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.m_Frame == Time.frameCount) return false;
			switch (co.m_Wait)
			{
				case WaitForSeconds _: return Time.time >= co.m_WaitUntil;
				case AsyncOperation op: return op.isDone;
				case Coroutine other: return other.m_Done;
				// Every other yielded value resumes on the next frame between Update and
				// LateUpdate, so WaitForEndOfFrame and WaitForFixedUpdate act like null here,
				// unlike Unity, which resumes those at the end of the frame or after FixedUpdate.
				default: return true;
			}
		}

		static List<Behaviour> Live()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is Behaviour b && b.m_Enabled && !b.m_Destroyed) list.Add(b);
			return list;
		}

		static void Broadcast(string name)
		{
			foreach (Behaviour b in Live())
				if (b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed) Call(b, name);
		}

		internal static void Frame(float seconds)
		{
			Time.Advance(seconds);
			Input.NewFrame();
			foreach (Behaviour b in Live())
				if (!b.m_Started && b.isActiveAndEnabled) { b.m_Started = true; Call(b, "Start"); }
			s_FixedTime += Time.deltaTime;
			float dt = Time.deltaTime;
			// Runs as many fixed steps as the accumulated time allows, with no upper bound, so
			// Frame(1f) with a fixed step of 0.02 runs about 50 FixedUpdate calls, unlike Unity,
			// which caps the catch-up by Time.maximumDeltaTime.
			while (s_FixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				s_FixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
			}
			Time.deltaTime = dt;
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			AsyncOperation.Tick();
			EndOfFrame();
		}

		static void RunInvokes()
		{
			List<Invocation> due = s_Invokes.FindAll(i => i.m_Time <= Time.time);
			due.Sort((a, b) => a.m_Time.CompareTo(b.m_Time));
			foreach (Invocation i in due)
			{
				if (s_Invokes.Remove(i) && i.m_Owner) Call(i.m_Owner, i.m_Method);
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (!co.m_Owner || !co.m_Owner.gameObject.activeInHierarchy) co.m_Done = true;
				if (!co.m_Done && Ready(co)) Step(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		static void EndOfFrame()
		{
			foreach ((float, Object) d in s_Destroys.ToArray())
				if (d.Item1 <= Time.time && s_Destroys.Remove(d)) DestroyNow(d.Item2);
			if (s_PendingScene == null) return;
			string scene = s_PendingScene;
			s_PendingScene = null;
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.m_Parent == null && !go.transform.root.gameObject.m_KeepOnLoad) DestroyNow(go);
			SceneManagement.SceneManager.Loaded(scene);
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) ActiveChanged(go, false);
				foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToArray()) DestroyNow(c);
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				s_Objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b)
				{
					if (b.m_Awoken && b.gameObject.activeInHierarchy) Disable(b);
					if (b.m_Awoken) Call(b, "OnDestroy");
				}
				c.gameObject.m_Components.Remove(c);
			}
			o.m_Destroyed = true;
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (go.transform.m_Parent == null) DestroyNow(go);
			s_Objects.Clear();
			s_Destroys.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_PendingScene = null;
			s_FixedTime = 0;
		}
	}
}
