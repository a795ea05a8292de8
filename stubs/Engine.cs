// Plain stand-in for the Unity engine: objects, components, the lifecycle, coroutines and the frame loop, as the game's scripts rely on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || !a.alive;
			bool bNull = (object)b == null || !b.alive;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return (object)o != null && o.alive; }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Scene.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Scene.Clone(original, position, rotation); }

		/// <summary>
		/// Destroys at once in this stub, unlike Unity, which destroys the object after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj)
				obj.DestroyNow();
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Scene.all.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				T found = go.components.OfType<T>().FirstOrDefault();
				if (found != null)
					return found;
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// A child passed here marks its root as kept, while Unity honours DontDestroyOnLoad
			// only on root objects and warns for a child.
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go)
				go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool asset;
		internal bool keep;

		public string tag = "Untagged";

		public Transform transform { get; }

		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Scene.all.Add(this);
		}

		internal bool isAsset { get { return transform.root.gameObject.asset; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				return !destroyed && activeSelfValue && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelfValue = value;
			Scene.Transition(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour b)
				Scene.Enable(b);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.activeSelf && (found = child.gameObject.GetComponentInChildren<T>()) != null)
					return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>
		/// A method that no component has is skipped silently here, while Unity's default
		/// RequireReceiver option logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				Scene.Call(b, methodName, value, value != null);
		}

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			bool was = activeInHierarchy;
			activeSelfValue = false;
			Scene.Transition(this, was);
			Scene.DestroyTree(this);
			transform.Attach(null);
			Scene.all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		internal override bool alive { get { return !destroyed && !gameObject.destroyed; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal override void DestroyNow()
		{
			if (this is MonoBehaviour b)
			{
				if (gameObject.activeInHierarchy)
					Scene.Disable(b);
				if (b.awoken)
					Scene.Call(b, "OnDestroy", null, false);
			}
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Starts even when the object is inactive, while Unity refuses with an error for an
		/// inactive GameObject.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Scene.Run(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Scene.Find(GetType(), methodName, value, value != null);
			IEnumerator routine = (IEnumerator)Scene.Invoke(m, this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Scene.Run(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Scene.routines.Where(c => c.owner == (object)this && c.name == methodName))
				c.done = true;
		}

		public void Invoke(string methodName, float time) { Scene.invokes.Add(new Scene.Invocation { owner = this, method = methodName, at = Time.time + time }); }

		public void CancelInvoke() { Scene.invokes.RemoveAll(i => i.owner == (object)this); }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal float waitUntil;
		internal int frame;

		internal bool ready
		{
			get
			{
				// Anything yielded other than WaitForSeconds or an AsyncOperation resumes on the
				// next frame. So yielding a Coroutine does not wait for it to finish, unlike in
				// Unity.
				if (wait is AsyncOperation op)
					return op.isDone;
				return Scene.frame > frame && Time.time >= waitUntil;
			}
		}

		internal void Step()
		{
			frame = Scene.frame;
			wait = null;
			waitUntil = 0f;
			while (stack.Count > 0 && !done)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (top.Current is WaitForSeconds w)
					waitUntil = Time.time + w.seconds;
				else
					wait = top.Current;
				return;
			}
			done = true;
		}
	}

	/// <summary>
	/// The host's side of the engine, which no game code calls: a fresh scene, the frame loop and the assets.
	/// </summary>
	public static class EngineHost
	{
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> openedURLs = new List<string>();
		public static RuntimePlatform platform;

		/// <summary>
		/// Clears the scene, the engine's state and the SDK stand-ins', and keeps PlayerPrefs and saves under persistentDataPath.
		/// </summary>
		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject go in Scene.all)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			Scene.all.Clear();
			Scene.routines.Clear();
			Scene.invokes.Clear();
			Scene.pendingLoads.Clear();
			Resources.assets.Clear();
			log.Clear();
			openedURLs.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			System.IO.Directory.CreateDirectory(persistentDataPath);
			Application.persistentDataPath = persistentDataPath;
			Application.loadedLevelName = "";
			PlayerPrefs.Reload();
			QualitySettings.level = 3;
			platform = RuntimePlatform.Android;
			AudioListener.volume = 1f;
			Social.Active = new SocialPlatforms.Local();
			SdkState.Reset();
		}

		/// <summary>
		/// Runs frames of dt seconds each: pending level loads, Start, FixedUpdate, Update, then due Invokes and coroutines.
		/// </summary>
		public static void Frames(int count, float dt = 0.02f)
		{
			for (int i = 0; i < count; i++)
			{
				Scene.frame++;
				foreach (var load in Scene.pendingLoads.ToArray())
				{
					Scene.pendingLoads.Remove(load.Key);
					Scene.LoadLevel(load.Key);
					load.Value.isDone = true;
				}
				Time.deltaTime = dt * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (MonoBehaviour b in Scene.Live())
				{
					if (!b.started && Scene.IsLive(b))
					{
						b.started = true;
						Scene.Call(b, "Start", null, false);
					}
				}
				// FixedUpdate runs exactly once per frame here, whatever dt is, while Unity runs
				// it zero or more times per frame on its fixed timestep.
				foreach (MonoBehaviour b in Scene.Live())
				{
					if (Scene.IsLive(b))
						Scene.Call(b, "FixedUpdate", null, false);
				}
				foreach (MonoBehaviour b in Scene.Live())
				{
					if (Scene.IsLive(b))
						Scene.Call(b, "Update", null, false);
				}
				// This stub never calls LateUpdate, which Unity calls once per frame after Update.
				foreach (Scene.Invocation inv in Scene.invokes.Where(v => v.at <= Time.time).ToArray())
				{
					Scene.invokes.Remove(inv);
					if (inv.owner)
						Scene.Call(inv.owner, inv.method, null, false);
				}
				foreach (Coroutine c in Scene.routines.ToArray())
				{
					if (!c.done && c.ready)
						c.Step();
				}
				Scene.routines.RemoveAll(c => c.done);
			}
		}

		/// <summary>
		/// A new GameObject that is an asset (a prefab), not a scene object: it and what is put under it never get Awake, Start or Update.
		/// With a path, Resources.Load(path) finds it.
		/// </summary>
		public static GameObject Prefab(string name, string resourcePath = null)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			Scene.all.Remove(go);
			if (resourcePath != null)
				Resources.assets[resourcePath] = go;
			return go;
		}
	}

	internal static class Scene
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
		}

		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly Dictionary<string, AsyncOperation> pendingLoads = new Dictionary<string, AsyncOperation>();
		internal static int frame;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static IEnumerable<MonoBehaviour> Live()
		{
			return all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		internal static bool IsLive(MonoBehaviour b) { return b.alive && b.gameObject.activeInHierarchy; }

		/// <summary>
		/// The methods of that name on the most derived class that declares one, whatever their access.
		/// </summary>
		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found))
				return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name).ToArray();
			methods[(type, name)] = found;
			return found;
		}

		internal static MethodInfo Find(Type type, string name, object arg, bool hasArg)
		{
			MethodInfo[] candidates = Methods(type, name);
			MethodInfo withArg = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
			MethodInfo without = candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
			return hasArg ? withArg ?? without : without;
		}

		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// A script's exception leaves Frames with its original stack and stops the run,
				// while Unity logs such an exception and carries on with the frame.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Calls a message or lifecycle method by name; one that returns IEnumerator runs as a coroutine.
		/// </summary>
		internal static void Call(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(b.GetType(), name, arg, hasArg);
			if (m == null)
				return;
			object result = Invoke(m, b, m.GetParameters().Length == 1 ? new[] { arg } : null);
			if (result is IEnumerator routine)
				Run(b, routine, null);
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, name = name };
			c.stack.Push(routine);
			routines.Add(c);
			c.Step();
			return c;
		}

		internal static void Enable(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
			}
			if (IsLive(b))
				Call(b, "OnEnable", null, false);
		}

		internal static void Disable(MonoBehaviour b)
		{
			Call(b, "OnDisable", null, false);
			foreach (Coroutine c in routines.Where(c => c.owner == (object)b))
				c.done = true;
		}

		/// <summary>
		/// Runs Awake, OnEnable or OnDisable down the hierarchy when an object becomes active or inactive in it.
		/// </summary>
		internal static void Transition(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.alive && go.activeInHierarchy == now)
				{
					if (now)
						Enable(b);
					else
						Disable(b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelfValue)
					Transition(child.gameObject, was);
			}
		}

		internal static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b && b.awoken)
					Call(b, "OnDestroy", null, false);
				c.destroyed = true;
			}
			invokes.RemoveAll(i => i.owner.gameObject == (object)go);
			go.destroyed = true;
			all.Remove(go);
		}

		internal static void LoadLevel(string name)
		{
			Application.loadedLevelName = name;
			foreach (GameObject go in all.ToArray())
			{
				if (go.transform.parent == null && !go.keep)
					Object.Destroy(go);
			}
		}

		/// <summary>
		/// Copies the whole hierarchy: public and [SerializeField] fields are copied, references into the copied hierarchy point at the copy,
		/// other fields start fresh, and the copy is active when the original is.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
			{
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			}
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			copy.SetActive(source.activeSelfValue);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.activeSelfValue = false;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.activeSelfValue = child.gameObject.activeSelfValue;
				childCopy.transform.Attach(go.transform);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serialized(f.FieldType))
						f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray)
				return Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serialized(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}
	}
}
