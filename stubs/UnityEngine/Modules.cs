// Stand-in for the Unity engine's modules (UnityEngine): plain, lets the scripts run. Time, input, logging,
// application, cameras, rendering and audio placeholders, bodies and colliders with plain overlap contacts,
// attributes, JSON and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup, fixedDeltaTime = 0.02f, timeScale = 1;
		public static int frameCount;
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; fixedDeltaTime = 0.02f; timeScale = 1; frameCount = 0; }
		/// <summary>
		/// Unity keeps fixedDeltaTime at its set value; here each frame overwrites it with the
		/// scaled frame step.
		/// </summary>
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			realtimeSinceStartup += dt;
			deltaTime = fixedDeltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public enum KeyCode { None, Space, Escape, Return, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; set; }
		/// <summary>
		/// An unset axis reads 0 here; Unity throws ArgumentException for an axis not in its input
		/// settings.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = Mathf.Clamp(value, -1, 1); }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		internal static void Reset() { axes.Clear(); keys.Clear(); acceleration = Vector3.zero; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Settable and starting at the working directory; Unity's is read-only.
		/// </summary>
		public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }
	}
	public class Mesh : Object { }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool instanced;
		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
		public Material material
		{
			get
			{
				if (!instanced && shared != null) { shared = new Material(shared); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class LensFlare : Behaviour { public float brightness; public Color color = Color.white; }

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		bool playing, paused;
		float endTime;
		/// <summary>
		/// No sound plays; this only compares Time.time with an end time taken from the clip
		/// length.
		/// </summary>
		public bool isPlaying { get { return playing && !paused && (loop || Time.time < endTime); } }
		public void Play() { playing = true; paused = false; endTime = Time.time + (clip == null ? 0 : clip.length); }
		public void PlayOneShot(AudioClip c) { playing = true; endTime = Mathf.Max(endTime, Time.time + (c == null ? 0 : c.length)); }
		public void Stop() { playing = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
	}

	/// <summary>
	/// Plain data: unlike Unity, nothing here moves bodies, applies gravity or separates colliders.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
		// World-space sphere or box around the collider, for the plain overlap test.
		internal virtual bool Sphere(out Vector3 center, out float radius) { center = transform.position; radius = 0; return true; }
		internal virtual void Box(out Vector3 min, out Vector3 max) { Sphere(out var c, out var r); min = c - Vector3.one * r; max = c + Vector3.one * r; }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override bool Sphere(out Vector3 c, out float r)
		{
			var s = transform.lossyScale;
			c = transform.TransformPoint(center);
			r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			return true;
		}
	}
	public class WheelCollider : SphereCollider { }
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override bool Sphere(out Vector3 c, out float r) { c = Vector3.zero; r = 0; return false; }
		/// <summary>
		/// Gives the axis-aligned box around the rotated box, looser than Unity's exact
		/// oriented-box test.
		/// </summary>
		internal override void Box(out Vector3 min, out Vector3 max)
		{
			var h = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			var q = transform.rotation;
			Vector3 ax = q * new Vector3(h.x, 0, 0), ay = q * new Vector3(0, h.y, 0), az = q * new Vector3(0, 0, h.z);
			var e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			var c = transform.TransformPoint(center);
			min = c - e; max = c + e;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Collider thisCollider, otherCollider;
	}
	public class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	// Plain contacts: overlapping enabled colliders on active objects, one side with a Rigidbody, none shared.
	static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// Only OnCollisionEnter, when a pair starts touching, and OnTriggerStay, on each
		/// overlapping step, are sent; Unity's collision Stay and Exit and trigger Enter and Exit
		/// messages never arrive here.
		/// </summary>
		internal static void Step()
		{
			var all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
			var bodies = all.Select(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var sends = new List<Action>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null || ra != null && ra == rb || !Overlap(a, b, out var point)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						sends.Add(() => { Deliver(a, ra, "OnTriggerStay", b); Deliver(b, rb, "OnTriggerStay", a); });
						continue;
					}
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					var va = ra == null ? Vector3.zero : ra.velocity;
					var vb = rb == null ? Vector3.zero : rb.velocity;
					sends.Add(() =>
					{
						Deliver(a, ra, "OnCollisionEnter", Hit(a, b, va - vb, point));
						Deliver(b, rb, "OnCollisionEnter", Hit(b, a, vb - va, point));
					});
				}
			contacts.Clear();
			contacts.UnionWith(now);
			foreach (var send in sends) send();
		}

		static Collision Hit(Collider self, Collider other, Vector3 v, Vector3 p)
		{
			return new Collision { relativeVelocity = v, collider = other, contacts = new[] { new ContactPoint { point = p, thisCollider = self, otherCollider = other } } };
		}

		// Physics messages reach disabled scripts too, as in Unity: the collider's object, then its body's.
		static void Deliver(Collider c, Rigidbody body, string message, object arg)
		{
			if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			foreach (var m in c.gameObject.GetComponents<MonoBehaviour>()) Host.Send(m, message, arg);
			if (body != null && body.gameObject != c.gameObject)
				foreach (var m in body.gameObject.GetComponents<MonoBehaviour>()) Host.Send(m, message, arg);
		}

		static bool Overlap(Collider a, Collider b, out Vector3 point)
		{
			bool sa = a.Sphere(out var ca, out var ra), sb = b.Sphere(out var cb, out var rb);
			if (sa && sb)
			{
				point = (ca + cb) * 0.5f;
				return Vector3.Distance(ca, cb) <= ra + rb;
			}
			b.Box(out var min, out var max);
			if (sa || sb)
			{
				if (sb) { a.Box(out min, out max); ca = cb; ra = rb; }
				point = new Vector3(Mathf.Clamp(ca.x, min.x, max.x), Mathf.Clamp(ca.y, min.y, max.y), Mathf.Clamp(ca.z, min.z, max.z));
				return Vector3.Distance(point, ca) <= ra;
			}
			a.Box(out var amin, out var amax);
			point = (amin + amax + min + max) * 0.25f;
			return amin.x <= max.x && amax.x >= min.x && amin.y <= max.y && amax.y >= min.y && amin.z <= max.z && amax.z >= min.z;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	/// <summary>
	/// Adds nothing here; in Unity, AddComponent also adds the required components.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class TextAsset : Object
	{
		public string text { get; private set; }
		internal TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>
		/// Only text files load; any other asset type gives null.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			foreach (var ext in new[] { ".json", ".txt", ".bytes", "" })
			{
				var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) as T;
			}
			return null;
		}
	}

	// JSON of public and [SerializeField] fields, handed on to System.Text.Json.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
		/// <summary>
		/// Writes public fields and publicly settable properties but no private [SerializeField]
		/// field; Unity writes such fields and no properties.
		/// </summary>
		public static string ToJson(object obj, bool prettyPrint = false)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(options) { WriteIndented = prettyPrint });
		}
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
		/// <summary>
		/// Every public field is copied from a freshly read object, so fields absent from the JSON
		/// reset to their defaults; Unity leaves them unchanged.
		/// </summary>
		public static void FromJsonOverwrite(string json, object target)
		{
			var read = JsonSerializer.Deserialize(json, target.GetType(), options);
			for (var t = target.GetType(); t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					f.SetValue(target, f.GetValue(read));
		}
	}
}
