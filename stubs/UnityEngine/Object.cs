// Stand-in for Unity's engine (not Unity itself): the object model - Object with Unity's null,
// GameObject, Component, Behaviour, MonoBehaviour, Instantiate with remapped references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object o)
		{
			if (!IsNull(o)) UnityHost.destroyQueue.Add(o);
		}

		public static void DestroyImmediate(Object o)
		{
			if (!IsNull(o)) o.DestroyNow();
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return (T)Clone(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneHierarchy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) Remap(pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			if (clone.activeInHierarchy) UnityHost.Wake(clone);
			return (T)map[original];
		}

		/// <summary>
		/// Unlike Unity, where Awake on the clone already sees the given position and rotation,
		/// this stub wakes the clone first and sets the pose afterwards.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Instantiate(original);
			Transform t = clone is GameObject g ? g.transform : (clone as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		static object Clone(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf0 = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) go.transform.SetParentRaw(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				// The clone copies every field, private and non-serialized ones included, whereas
				// Unity copies only serialized fields and leaves the rest at their defaults.
				Component copy = (Component)Clone(c);
				if (copy is MonoBehaviour m) m.awoken = m.started = false;
				copy.Attach(go);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneHierarchy(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// Only plain fields and arrays are redirected to the cloned objects; a List of references
		/// keeps pointing at the originals, whereas Unity remaps serialized lists too.
		/// </summary>
		static void Remap(object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(target);
					if (value is Object o && !ReferenceEquals(o, null) && map.TryGetValue(o, out Object mapped)) f.SetValue(target, mapped);
					else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							if (copy.GetValue(i) is Object e && !ReferenceEquals(e, null) && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
						}
						f.SetValue(target, copy);
					}
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf0 = true;
		internal bool keepOnLoad;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			UnityHost.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelf0; } }

		public bool activeInHierarchy { get { return activeSelf0 && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// No OnEnable or OnDisable is sent here, unlike Unity; activation only runs Awake on
		/// components that have not woken yet.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf0 == value) return;
			activeSelf0 = value;
			if (activeInHierarchy) UnityHost.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			if (activeInHierarchy) UnityHost.Wake(this);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		/// <summary>
		/// Inactive children are searched as well, whereas Unity's default call skips inactive
		/// objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>
		/// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return UnityHost.objects.FindAll(o => !o.destroyed && o.activeInHierarchy && o.tag == tag).ToArray();
		}

		/// <summary>
		/// Only an exact name matches; Unity also accepts a path with '/' separators.
		/// </summary>
		public static GameObject Find(string name)
		{
			return UnityHost.objects.Find(o => !o.destroyed && o.activeInHierarchy && o.name == name);
		}

		/// <summary>
		/// OnDestroy is never sent to the destroyed behaviours, unlike Unity.
		/// </summary>
		internal override void DestroyNow()
		{
			if (destroyed) return;
			destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) c.DestroyNow();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			UnityHost.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		internal void Attach(GameObject go)
		{
			gameObject = go;
			go.components.Add(this);
			if (this is MonoBehaviour m) UnityHost.behaviours.Add(m);
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal override void DestroyNow()
		{
			// Destroying a Transform takes the whole GameObject with it, whereas Unity refuses to
			// destroy a Transform and logs an error.
			if (this is Transform && !gameObject.destroyed)
			{
				gameObject.DestroyNow();
				return;
			}
			destroyed = true;
			gameObject.components.Remove(this);
			if (this is MonoBehaviour m) UnityHost.behaviours.Remove(m);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			UnityHost.Step(c);
			if (!c.done) UnityHost.coroutines.Add(c);
			return c;
		}

		public void StopCoroutine(Coroutine c) { c.done = true; }

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in UnityHost.coroutines)
			{
				if (c.owner == this) c.done = true;
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal object waitingFor;
		internal float waitUntil;
		internal int steppedFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }

		/// <summary>
		/// Progress stays fixed at 0.9 until the operation is done, instead of rising as Unity
		/// reports it.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0.9f; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PropertyAttribute : Attribute { }
}
