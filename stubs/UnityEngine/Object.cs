// A plain stand-in for the Unity engine: objects, game objects, components and transforms, with no renderer behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Unity's ToString gives the name followed by the type in parentheses, but this stub gives
		/// the bare name.
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// A null original comes back as null here, whereas Unity throws an ArgumentException.
			// Any object that is neither a GameObject nor a Component is also returned as the same
			// instance, where Unity would make a copy.
			if (source == null) return original;
			GameObject clone = Cloner.Clone(source, position, rotation);
			if (original is Component c) return clone.GetComponent(c.GetType());
			return clone;
		}

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>Destroyed once the time is up, at the end of that frame.</summary>
		public static void Destroy(Object obj, float seconds)
		{
			if (IsNull(obj)) return;
			EngineLoop.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + seconds));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal Transform _transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			EngineLoop.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		/// <summary>
		/// This is internal in this stub, so game code cannot read it, whereas Unity's
		/// activeInHierarchy is public.
		/// </summary>
		internal bool activeInHierarchy
		{
			get { return active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) EngineLoop.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component
		{
			if (typeof(T) == typeof(RectTransform))
			{
				RectTransform rt = new RectTransform();
				rt.TakeOver(_transform);
				components[components.IndexOf(_transform)] = rt;
				rt.gameObject = this;
				_transform = rt;
				return rt as T;
			}
			T c = (T)Activator.CreateInstance(typeof(T));
			Attach(c);
			EngineLoop.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>This object then its children, active ones only.</summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			Component own = GetComponent(typeof(T));
			if (own != null) return (T)(object)own;
			foreach (Transform child in _transform)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, true);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, true, true);
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return _gameObject.transform; } }
		public new string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName)
		{
			_gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			_gameObject.SendMessage(methodName, value);
		}

		/// <summary>A Transform copies its position, rotation and scale (a RectTransform also its anchors) into a clone.</summary>
		internal virtual void CopyTo(Component clone) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;
		internal int born;
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>World position: a child follows its parent's position (no rotation or scale composed).</summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = newParent;
			if (_parent != null) _parent.children.Add(this);
			// Only the position is recomputed to stay in place. Unity's SetParent with
			// worldPositionStays also adjusts localScale so the world scale stays, while here
			// localScale is left as it was.
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) EngineLoop.ActivationChanged(gameObject, !was);
		}

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
			rotation.eulerAngles = new Vector3(-Mathf.Atan2(d.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		internal void TakeOver(Transform old)
		{
			_parent = old._parent;
			if (_parent != null) _parent.children[_parent.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (Transform c in children) c._parent = this;
			localPosition = old.localPosition;
			rotation = old.rotation;
			localScale = old.localScale;
		}

		internal override void CopyTo(Component clone)
		{
			Transform t = (Transform)clone;
			t.localPosition = localPosition;
			t.rotation = rotation;
			t.localScale = localScale;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, anchoredPosition, offsetMin, offsetMax;

		internal override void CopyTo(Component clone)
		{
			base.CopyTo(clone);
			RectTransform r = (RectTransform)clone;
			r.anchorMin = anchorMin;
			r.anchorMax = anchorMax;
			r.anchoredPosition = anchoredPosition;
			r.offsetMin = offsetMin;
			r.offsetMax = offsetMax;
		}
	}

	/// <summary>Delivers messages by name to every MonoBehaviour of an object.</summary>
	static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static MethodInfo Find(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1) return m;
				}
			}
			return null;
		}

		/// <summary>Calls the method on each MonoBehaviour; returns whether any received it.</summary>
		internal static bool Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Find(c.GetType(), name);
				if (m == null) continue;
				received = true;
				Invoke(c, m, value, hasValue);
			}
			if (!received && requireReceiver)
			{
				Console.Error.WriteLine("SendMessage " + name + " has no receiver! (" + go.name + ")");
			}
			return received;
		}

		internal static void Invoke(Component c, MethodInfo m, object value, bool hasValue)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object arg = hasValue ? value : null;
				if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, pt);
				if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
				args = new[] { arg };
			}
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + m.Name + ")");
				Console.Error.WriteLine(e.InnerException.StackTrace);
			}
			catch (ArgumentException e)
			{
				Console.Error.WriteLine(e.Message + " (" + c.GetType().Name + "." + m.Name + ")");
			}
		}
	}
}
