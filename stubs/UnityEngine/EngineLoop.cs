// A plain stand-in for the Unity engine: the frame loop, lifecycle calls, scene loading and cloning that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the engine's player loop does: scenes built by the host's builders, Awake/OnEnable/Start,
	/// FixedUpdate (with the plain physics), Update, LateUpdate, OnGUI, then the end of the frame's
	/// destroys and scene load.
	/// </summary>
	public static class EngineLoop
	{
		/// <summary>The host's builder for each scene name.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static int FrameCount;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static int suspend;
		internal static string pendingScene;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>The root objects of the scene, in the order they were made.</summary>
		public static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in objects)
			{
				if (!go.destroyed && go.transform.parent == null) roots.Add(go);
			}
			return roots;
		}

		/// <summary>Loads a scene now: every object goes, the builder runs, then the new objects wake.</summary>
		public static void LoadScene(string name)
		{
			Action builder;
			if (!Scenes.TryGetValue(name, out builder))
			{
				Console.Error.WriteLine("Application.LoadLevel: the scene '" + name + "' is not in this build yet");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null) DestroyNow(go);
			}
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			Physics.Clear();
			suspend++;
			try
			{
				builder();
			}
			finally
			{
				suspend--;
			}
			foreach (GameObject go in objects.ToArray()) WakeObject(go);
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			FrameCount++;
			Time.time += Time.deltaTime;
			RunStarts();
			MonoBehaviour[] now = behaviours.ToArray();
			// FixedUpdate runs exactly once per frame, followed by one physics step, unlike Unity,
			// which runs it zero or more times per frame on a fixed timestep.
			Run(now, "FixedUpdate");
			Physics.Step();
			Run(now, "Update");
			Run(now, "LateUpdate");
			// OnGUI runs once per frame here, unlike Unity, which can call it several times a
			// frame, once per GUI event.
			Run(now, "OnGUI");
			GUI.pressed = null;
			EndOfFrame();
		}

		static void RunStarts()
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (mb.awoken && !mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
		}

		static void Run(MonoBehaviour[] list, string callback)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (mb.started && mb.born < FrameCount && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					Call(mb, callback);
				}
			}
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> item in destroyQueue.ToArray())
			{
				if (item.Value > Time.time + 0.0001f) continue;
				destroyQueue.Remove(item);
				if (item.Key is GameObject go) DestroyNow(go);
				else if (item.Key is Component c && !c.destroyed) DestroyComponent(c);
			}
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		/// <summary>Calls a lifecycle method if the script has one; an exception goes to stderr.</summary>
		internal static void Call(MonoBehaviour mb, string callback)
		{
			Type type = mb.GetType();
			string key = type.FullName + "." + callback;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = Messages.Find(type, callback);
				if (m != null && m.GetParameters().Length != 0) m = null;
				methods[key] = m;
			}
			if (m != null) Messages.Invoke(mb, m, null, false);
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				mb.born = FrameCount;
				behaviours.Add(mb);
				if (suspend == 0 && c.gameObject.activeInHierarchy) Wake(mb);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.onEnabled = true;
				Call(mb, "OnEnable");
			}
		}

		static void WakeObject(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb) Wake(mb);
			}
		}

		/// <summary>Wakes a new tree (a clone): each object in order, parents before children.</summary>
		internal static void WakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			WakeObject(go);
			foreach (Transform child in go.transform) WakeTree(child.gameObject);
		}

		/// <summary>An object turned active or inactive in the hierarchy: OnEnable or OnDisable below it.</summary>
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (suspend > 0 || go.destroyed) return;
			if (nowActive)
			{
				WakeTree(go);
				return;
			}
			Disable(go);
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.onEnabled)
				{
					mb.onEnabled = false;
					Call(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.active) Disable(child.gameObject);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy) Disable(go);
			if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
			go.transform._parent = null;
			// Destroying here calls OnDisable but never OnDestroy, unlike Unity, which calls
			// OnDestroy on the scripts of a destroyed object.
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.onEnabled)
				{
					mb.onEnabled = false;
					Call(mb, "OnDisable");
				}
				behaviours.Remove(mb);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}
	}

	/// <summary>Instantiate: copies an object tree as the engine serializes it.</summary>
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root;
			EngineLoop.suspend++;
			try
			{
				root = CloneTree(source, null, map, pairs);
				root.name = source.name + "(Clone)";
				foreach (KeyValuePair<Component, Component> p in pairs) CopyComponent(p.Key, p.Value, map);
				root.transform.localPosition = position;
				root.transform.rotation = rotation;
			}
			finally
			{
				EngineLoop.suspend--;
			}
			EngineLoop.WakeTree(root);
			return root;
		}

		static GameObject CloneTree(GameObject source, GameObject parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			if (source.transform is RectTransform) go.AddComponent<RectTransform>();
			map[source] = go;
			if (parent != null)
			{
				go.transform._parent = parent.transform;
				parent.transform.children.Add(go.transform);
			}
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType());
				if (!(c is Transform))
				{
					go.Attach(copy);
					EngineLoop.Added(copy);
				}
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.transform) CloneTree(child.gameObject, go, map, pairs);
			return go;
		}

		static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Transform)
			{
				from.CopyTo(to);
				return;
			}
			if (from is MonoBehaviour)
			{
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
				CopySerialized(from, to, from.GetType(), typeof(MonoBehaviour), map);
				return;
			}
			// A built-in component copies its whole state; each renderer gets its own material.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					object v = f.GetValue(from);
					if (v is Material m) v = new Material(m);
					else if (v is Object o) v = Map(o, map);
					else if (v is Array a) v = a.Clone();
					else if (v is IDictionary d) v = Activator.CreateInstance(v.GetType(), d);
					else if (v is IList l && !(v is Array)) v = Activator.CreateInstance(v.GetType(), l);
					f.SetValue(to, v);
				}
			}
		}

		static object Map(object o, Dictionary<object, object> map)
		{
			object m;
			return map.TryGetValue(o, out m) ? m : o;
		}

		/// <summary>Public and [SerializeField] fields; private, static and read-only ones stay as made.</summary>
		static void CopySerialized(object from, object to, Type type, Type stop, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					bool copied;
					object v = CopyValue(f.GetValue(from), map, out copied);
					if (copied) f.SetValue(to, v);
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, out bool copied)
		{
			copied = true;
			// A null field copies as null; for a field whose type is a [Serializable] class,
			// Unity's serializer gives a new instance instead.
			if (v == null) return null;
			if (v is Object) return Map(v, map);
			Type vt = v.GetType();
			if (vt.IsValueType || v is string) return v;
			if (vt.IsArray)
			{
				if (vt.GetArrayRank() != 1)
				{
					copied = false;
					return null;
				}
				Array a = (Array)v;
				Array n = Array.CreateInstance(vt.GetElementType(), a.Length);
				bool ok;
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, out ok), i);
				return n;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(vt);
				bool ok;
				foreach (object item in (IList)v) l.Add(CopyValue(item, map, out ok));
				return l;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false))
			{
				object n = Activator.CreateInstance(vt);
				CopySerialized(v, n, vt, typeof(object), map);
				return n;
			}
			copied = false;
			return null;
		}
	}
}
