// Stand-in for the Unity engine (not rebuilt): objects, components, messages, the frame loop,
// coroutines and scenes, with the members the game's scripts call. Nothing is drawn.
// Engine is stand-in-only API: the host and tests drive frames, scenes and prefabs through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static int deferral;

		/// <summary>Exceptions thrown by scripts; as in Unity they are logged and the frame goes on.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static string ActiveScene { get; private set; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>A prefab asset: a dormant template whose build function makes each fresh copy.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			var go = new GameObject(name, true);
			go.builder = build;
			Deferred(() => build(go));
			return go;
		}

		/// <summary>Builds objects as a scene or prefab file would: no messages until the caller refreshes them.</summary>
		static void Deferred(Action build)
		{
			deferral++;
			try { build(); }
			finally { deferral--; }
		}

		public static void Tick(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			foreach (var b in behaviours.ToArray())
			{
				if (!b.destroyed && !b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			// Only Start and Update are sent each frame, so FixedUpdate and LateUpdate, which
			// Unity also sends, do not run here.
			foreach (var b in behaviours.ToArray())
			{
				if (!b.destroyed && b.started && b.isActiveAndEnabled) Send(b, "Update");
			}
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.startFrame == Time.frameCount) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.Ready()) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			FlushDestroys();
			var load = sceneLoads.FirstOrDefault(o => o.allowSceneActivation);
			if (load != null)
			{
				sceneLoads.Remove(load);
				ActivateScene(load.scene);
				load.isDone = true;
			}
		}

		internal static void ActivateScene(string name)
		{
			foreach (var go in Roots().Where(o => !o.keep)) DestroyNow(go);
			FlushDestroys();
			ActiveScene = name;
			Debug.Log("Scene loaded: " + name);
			Deferred(scenes[name]);
			RefreshAll();
		}

		internal static IEnumerable<GameObject> Roots()
		{
			return objects.Where(o => o.transform.parent == null).ToArray();
		}

		internal static void RefreshAll()
		{
			foreach (var go in Roots()) Refresh(go);
		}

		internal static void Refresh(GameObject go)
		{
			if (deferral > 0 || go.destroyed) return;
			foreach (var c in go.components.ToArray()) Refresh(c);
			foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Refresh(Component c)
		{
			var b = c as Behaviour;
			if (deferral > 0 || b == null || b.destroyed) return;
			if (b.gameObject.activeInHierarchy && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			bool on = !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
			if (on && !b.onEnabled)
			{
				b.onEnabled = true;
				Send(b, "OnEnable");
			}
			else if (!on && b.onEnabled)
			{
				b.onEnabled = false;
				Send(b, "OnDisable");
			}
		}

		static MethodInfo Message(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (found != null) break;
			}
			return messages[(type, name)] = found;
		}

		internal static void Send(Component c, string name)
		{
			var m = Message(c.GetType(), name);
			if (m == null) return;
			try
			{
				var result = m.Invoke(c, null);
				// A message that returns an enumerator is run as a coroutine whatever its name,
				// while Unity allows that for Start but not for Awake, Update, OnEnable or
				// OnDisable.
				if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Step(Coroutine co)
		{
			try
			{
				while (co.stack.Count > 0)
				{
					var top = co.stack.Peek();
					if (!top.MoveNext())
					{
						co.stack.Pop();
						continue;
					}
					if (top.Current is IEnumerator nested)
					{
						co.stack.Push(nested);
						continue;
					}
					co.wait = top.Current;
					if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
					return;
				}
			}
			catch (Exception e)
			{
				Exceptions.Add(e);
				Debug.LogError(e);
			}
			co.done = true;
		}

		internal static void FlushDestroys()
		{
			while (pendingDestroys.Count > 0)
			{
				var list = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (var o in list) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToArray()) DestroyComponent(c);
				go.transform.Detach();
				go.destroyed = true;
				go.transform.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				DestroyComponent(c);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is Transform) return;
			if (c is Behaviour b)
			{
				if (b.onEnabled)
				{
					b.onEnabled = false;
					Send(b, "OnDisable");
				}
				if (b.awoken) Send(b, "OnDestroy");
				behaviours.Remove(b);
			}
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			// Only prefab assets can be copied, and each copy is rebuilt from the prefab's build
			// function, so changes made to the prefab since loading are lost, while Unity clones
			// any object, scene objects included, in its current state.
			if (source.builder == null) throw new NotSupportedException("Instantiate needs a prefab: " + source.name);
			var go = new GameObject(source.name + "(Clone)");
			go.SetActive(false);
			Deferred(() => source.builder(go));
			if (position.HasValue) go.transform.position = position.Value;
			if (rotation.HasValue) go.transform.rotation = rotation.Value;
			go.SetActive(source.activeSelf);
			if (original is Component) return go.GetComponent(original.GetType());
			return go;
		}

		/// <summary>Sets a serialized field (public or [SerializeField]), as a scene or prefab file does.</summary>
		public static T SetField<T>(this T target, string field, object value)
		{
			Field(target.GetType(), field).SetValue(target, value);
			return target;
		}

		public static FieldInfo Field(Type type, string name)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				var f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) return f;
			}
			throw new MissingFieldException(type.Name, name);
		}

		/// <summary>Forgets every object and all engine state: a fresh player.</summary>
		public static void Reset()
		{
			foreach (var go in objects) go.destroyed = true;
			foreach (var b in behaviours) b.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			sceneLoads.Clear();
			Exceptions.Clear();
			deferral = 0;
			Time.time = 0;
			Time.frameCount = 0;
			Screen.width = 750;
			Screen.height = 1334;
			Input.Clear();
			Resources.Clear();
			ActiveScene = null;
			iTweenPath.Clear();
			SoundManager.Clear();
			Soomla.Store.StoreInventory.Clear();
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal bool done;
		internal int startFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
			startFrame = Time.frameCount;
		}

		internal bool Ready()
		{
			switch (wait)
			{
				case WaitForSeconds _: return Time.time >= resumeAt;
				case AsyncOperation op: return op.isDone;
				case Coroutine co: return co.done;
				default: return true;
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			LoadSceneAsync(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { scene = sceneName };
			// The name is not checked here: an unregistered one throws out of a later Tick, after
			// the current scene's objects are destroyed, while Unity's LoadSceneAsync logs an
			// error and returns null at once.
			Engine.sceneLoads.Add(op);
			return op;
		}
	}
}
