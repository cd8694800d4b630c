// Stand-in for Unity's built-in components: physics, camera, rendering, audio, animation, navigation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			direction = direction.normalized;
			bool found = false;
			// Only BoxColliders are tested here. Unity's Raycast also hits other collider types,
			// including CharacterController, and takes a layer mask.
			foreach (GameObject go in Engine.s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
					if (box.enabled && HitBox(box, origin, direction, ref hitInfo)) found = true;
			}
			return found;
		}

		// Slab test in the box's own space; the ray parameter stays the world distance.
		static bool HitBox(BoxCollider box, Vector3 origin, Vector3 direction, ref RaycastHit hitInfo)
		{
			Transform t = box.transform;
			Vector3 s = t.lossyScale;
			Vector3 o = t.InverseTransformPoint(origin) - box.center;
			Vector3 d = Quaternion.Inverse(t.rotation) * direction;
			d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, ha = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(da[i]) < 1e-9f)
				{
					if (oa[i] < -ha[i] || oa[i] > ha[i]) return false;
					continue;
				}
				float t1 = (-ha[i] - oa[i]) / da[i], t2 = (ha[i] - oa[i]) / da[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > near) { near = t1; axis = i; }
				far = Math.Min(far, t2);
			}
			if (near > far || near < 0 || near >= hitInfo.distance) return false;
			Vector3 n = Vector3.zero;
			if (axis == 0) n.x = -Math.Sign(da[0]); else if (axis == 1) n.y = -Math.Sign(da[1]); else n.z = -Math.Sign(da[2]);
			hitInfo.distance = near;
			hitInfo.point = origin + direction * near;
			hitInfo.normal = (t.rotation * new Vector3(n.x / s.x, n.y / s.y, n.z / s.z)).normalized;
			hitInfo.collider = box;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		/// <summary>
		/// Forces and torques only accumulate for inspection. Unlike Unity, this Rigidbody never
		/// moves its object or applies gravity.
		/// </summary>
		Vector3 m_Force, m_Torque;
		public void AddForce(Vector3 force) => m_Force += force;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddRelativeForce(float x, float y, float z) => AddForce(transform.rotation * new Vector3(x, y, z));
		public void AddRelativeTorque(float x, float y, float z) => m_Torque += transform.rotation * new Vector3(x, y, z);
		public Vector3 GetAccumulatedForce() => m_Force;
		public Vector3 GetAccumulatedTorque() => m_Torque;
	}

	// The ground is the plane y = 0.
	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		public void Move(Vector3 motion)
		{
			// Move only clamps to the y = 0 ground and collides with nothing else, unlike Unity's
			// CharacterController, which other colliders block.
			Vector3 start = transform.position, end = start + motion;
			if (end.y <= 0f) end.y = 0f;
			isGrounded = end.y <= 0f;
			transform.position = end;
			velocity = Time.deltaTime > 0 ? (end - start) / Time.deltaTime : Vector3.zero;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float[] layerCullDistances = new float[32];

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.s_Objects)
					if (!go.m_Destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }
		/// <summary>
		/// The count only grows here, whereas in Unity emitted particles die and particleCount
		/// falls.
		/// </summary>
		public void Emit(int count) => particleCount += count;
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Rect GetScreenRect() => pixelInset;
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	// Plays in real time: a clip is heard from Play until Stop or until its length has passed, unless looping.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		bool m_Playing;
		float m_Start, m_Offset;

		public float time
		{
			get => m_Playing ? m_Offset + Time.unscaledTime - m_Start : m_Offset;
			set { m_Offset = value; m_Start = Time.unscaledTime; }
		}

		public bool isPlaying => m_Playing && enabled && clip != null && (loop || time < clip.length);

		public void Play() { m_Playing = true; m_Start = Time.unscaledTime; }
		public void Stop() { m_Playing = false; m_Offset = 0f; }
		public void PlayOneShot(AudioClip oneShot)
		{
			// In Unity, PlayOneShot mixes the sound over whatever is playing and leaves clip
			// unchanged. This stub ignores the call while the source plays and otherwise replaces
			// clip.
			if (isPlaying || oneShot == null) return;
			clip = oneShot;
			m_Offset = 0f;
			Play();
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		internal AnimationClip m_Clip;
		internal bool m_Playing;
		float m_Time, m_Start;
		public float speed = 1f;

		public string name => m_Clip.name;
		public float length => m_Clip.length;
		internal bool Finished => m_Playing && m_Time + (Time.time - m_Start) * speed >= length;
		internal void Begin() { m_Playing = true; m_Start = Time.time; }
		internal void End() { m_Playing = false; m_Time = 0f; }

		public float time
		{
			get { if (Finished) End(); return m_Playing ? m_Time + (Time.time - m_Start) * speed : m_Time; }
			set { m_Time = value; m_Start = Time.time; }
		}

		public float normalizedTime { get => length > 0 ? time / length : 0f; set => time = value * length; }
	}

	// Legacy clip player: a clip plays until its length over its speed has passed.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		public void AddClip(AnimationClip newClip, string newName)
		{
			newClip.name = newName;
			m_States[newName] = new AnimationState { m_Clip = newClip };
		}

		public AnimationState this[string name] => m_States.TryGetValue(name, out AnimationState s) ? s : null;

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States.Values)
				{
					if (s.Finished) s.End();
					if (s.m_Playing) return true;
				}
				return false;
			}
		}

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string name)
		{
			if (!m_States.TryGetValue(name, out AnimationState s)) return false;
			foreach (AnimationState other in m_States.Values) if (other != s) other.End();
			s.Begin();
			return true;
		}

		public void Stop() { foreach (AnimationState s in m_States.Values) s.End(); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
		public void SetInteger(string name, int value) => m_Params[name] = value;
		public int GetInteger(string name) => m_Params.TryGetValue(name, out object v) ? (int)v : 0;
		public void SetBool(string name, bool value) => m_Params[name] = value;
		public bool GetBool(string name) => m_Params.TryGetValue(name, out object v) && (bool)v;
		public void SetFloat(string name, float value) => m_Params[name] = value;
		/// <summary>
		/// The damping arguments are ignored and the value is set at once, unlike Unity, which
		/// moves it toward the target over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
		public float GetFloat(string name) => m_Params.TryGetValue(name, out object v) ? (float)v : 0f;
	}
}

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		// The walkable area is the ground plane y = 0.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z) };
			return Math.Abs(sourcePosition.y) <= maxDistance;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool isStopped;
		bool m_HasPath;
		Vector3 m_Destination;

		public Vector3 destination { get => m_Destination; set => SetDestination(value); }
		public float remainingDistance => m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f;

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasPath = true;
			return true;
		}

		void Update()
		{
			if (!m_HasPath || isStopped) return;
			Vector3 pos = transform.position;
			// The agent slides straight at its destination with no path, obstacle avoidance or
			// acceleration. Unity's agent instead follows a path over the baked NavMesh.
			Vector3 next = Vector3.MoveTowards(pos, m_Destination, speed * Time.deltaTime);
			if (next != pos) transform.rotation = Quaternion.LookRotation(next - pos);
			transform.position = next;
		}
	}
}
