// Plain stand-in for the Unity engine: the transform, maths, settings, audio, animation and physics types that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			// The world position ignores the parents' scale, which Unity's world position applies:
			// a child at local (1, 0, 0) under a parent scaled by 2 lands one unit from it here
			// and two units in Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>
		/// Setting it keeps the world position and rotation, as the engine does.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Attach(value);
				position = worldPosition;
				rotation = worldRotation;
				Scene.Transition(gameObject, was);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Only direct children are searched, by exact name; Unity's Find also takes a
		/// slash-separated path such as "a/b", which never matches here.
		/// </summary>
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }

		internal void Attach(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}
	}

	[Serializable]
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	[Serializable]
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	[Serializable]
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1); } }

		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	[Serializable]
	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		public static int Abs(int value) { return Math.Abs(value); }

		public static float Abs(float value) { return Math.Abs(value); }

		public static int Min(int a, int b) { return Math.Min(a, b); }

		public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// An int from min up to max, max excluded.
		/// </summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	/// <summary>
	/// Kept in a file under persistentDataPath, so settings outlive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> stored
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(file))
					{
						foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
							values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString();
					}
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		static void Set(string key, object value)
		{
			stored[key] = value;
			// The whole store is rewritten to the file on every set, while Unity keeps changes in
			// memory until PlayerPrefs.Save or quit.
			File.WriteAllText(file, JsonSerializer.Serialize(stored));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) { return stored.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue) { return stored.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetString(string key, string value) { Set(key, value); }

		public static bool HasKey(string key) { return stored.ContainsKey(key); }
	}

	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game-persistent");

		public static string loadedLevelName { get; internal set; } = "";

		public static RuntimePlatform platform { get { return EngineHost.platform; } }

		public static void OpenURL(string url)
		{
			EngineHost.openedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		/// <summary>
		/// Records the level's name and destroys the scene's objects except those kept with DontDestroyOnLoad; the host builds what the level holds.
		/// </summary>
		public static void LoadLevel(string name) { Scene.LoadLevel(name); }

		/// <summary>
		/// The level loads at the start of the next frame.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Scene.pendingLoads[name] = op;
			return op;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Debug
	{
		static void Write(string line)
		{
			EngineHost.log.Add(line);
			Console.WriteLine(line);
		}

		public static void Log(object message) { Write("" + message); }

		public static void LogWarning(object message) { Write("Warning: " + message); }

		public static void LogError(object message) { Write("Error: " + message); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) { return assets.TryGetValue(path, out Object asset) ? asset : null; }
	}

	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer
	}

	public static class QualitySettings
	{
		internal static int level = 3;

		public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

		public static int GetQualityLevel() { return level; }

		/// <summary>
		/// applyExpensiveChanges is ignored and only the level number is stored, so unlike Unity no
		/// setting actually changes.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			if (index < 0 || index >= names.Length)
				throw new ArgumentOutOfRangeException(nameof(index), "No quality level " + index);
			level = index;
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true once set, since nothing here ends playback; in Unity it turns false
		/// when the clip finishes.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool Play(string animation)
		{
			// Any name counts as played and true comes back; Unity returns false when the
			// component has no clip of that name.
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>
		/// A force over one physics step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider { get; }

		public GameObject gameObject { get { return collider.gameObject; } }

		public Collision(Collider collider) { this.collider = collider; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}
