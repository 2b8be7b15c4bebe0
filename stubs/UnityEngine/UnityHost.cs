// Stand-in for Unity's player loop (not Unity itself): the host's side - reset the scene, feed
// input, run frames. An exception from a script's callback or coroutine step is logged, and the
// frame goes on. Each frame runs Start, triggers, mouse messages, Update, coroutines,
// animation and audio, OnAnimatorIK, LateUpdate, OnGUI, then destroys and scene loads. Mouse
// messages go to the topmost GUI element under the pointer (not on layer 2, Ignore Raycast), else
// to the collider Camera.main's ray hits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class UnityHost
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static string pendingScene;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static GameObject mouseOver, mousePressed;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Empties the scene, input, time and PlayerPrefs cache; files stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.DestroyNow();
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			touching.Clear();
			mouseOver = mousePressed = null;
			pendingScene = null;
			Time.Reset();
			Input.Reset();
			Screen.width = 1920;
			Screen.height = 1080;
			Application.Reset();
			SceneManager.Reset();
			PlayerPrefs.Reload();
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetKey(KeyCode key, bool down) { Input.Set(key, down); }

		public static void SetMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }

		public static void SetMouseButton(int button, bool down) { Input.Set(KeyCode.Mouse0 + button, down); }

		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

		public static void Type(string text) { Input.typed += text; }

		public static void SetReachability(NetworkReachability reachability) { Application.internetReachability = reachability; }

		/// <summary>Holds a key down for one frame and lets it go in the next.</summary>
		public static void Press(KeyCode key)
		{
			SetKey(key, true);
			Frame();
			SetKey(key, false);
			Frame();
		}

		public static void Click(float x, float y)
		{
			SetMouse(x, y);
			Frame();
			Press(KeyCode.Mouse0);
		}

		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0; t < seconds; t += deltaTime) Frame(deltaTime);
		}

		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			foreach (MonoBehaviour b in Live())
			{
				if (b.started || !b.awoken || !b.enabled) continue;
				b.started = true;
				if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			// Unity raises trigger messages during its physics step, needs a Rigidbody on one
			// side, and also sends OnTriggerStay; here the boxes are compared once per frame with
			// none of these.
			Triggers();
			MouseMessages();
			foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) (c as IAdvancing)?.Advance();
			}
			foreach (MonoBehaviour b in Live())
			{
				Animator animator = b.GetComponent<Animator>();
				if (b.started && b.enabled && animator != null && animator.enabled) Send(b, "OnAnimatorIK", 0);
			}
			foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Send(b, "LateUpdate");
			Event.current = Input.GuiEvent();
			// OnGUI runs once per frame with a single event, whereas Unity calls it several times
			// per frame, for layout, repaint and each input event.
			foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Send(b, "OnGUI");
			Event.current = null;
			foreach (Object o in destroyQueue.ToArray()) Object.DestroyImmediate(o);
			destroyQueue.Clear();
			if (pendingScene != null) LoadPendingScene();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Live()
		{
			return behaviours.FindAll(b => !b.destroyed && b.awoken && b.gameObject.activeInHierarchy);
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

		/// <summary>Awake for each component in the active hierarchy that has not woken yet.</summary>
		internal static void Wake(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		/// <summary>Calls a message on the most derived class declaring it, whatever its access.</summary>
		internal static object Send(MonoBehaviour target, string message, params object[] args)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == message && m.GetParameters().Length <= args.Length && !m.IsAbstract) method = m;
					}
				}
				methods[(type, message)] = method;
			}
			if (method == null) return null;
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static void SendToObject(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b && b.awoken && Alive(b)) Send(b, message, args);
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return false;
			}
			if (c.steppedFrame == Time.frameCount) return false;
			switch (c.waitingFor)
			{
				case WaitForSeconds _: return Time.time >= c.waitUntil;
				case Coroutine inner: return inner.done;
				case WWW www: return www.isDone;
				case AsyncOperation op: return op.isDone;
				// Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included,
				// resumes at the coroutine step of the next frame, whereas Unity resumes
				// WaitForEndOfFrame at the end of the same frame.
				default: return true;
			}
		}

		internal static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			try
			{
				c.done = !c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c.done = true;
			}
			if (c.done) return;
			c.waitingFor = c.routine.Current;
			if (c.waitingFor is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
		}

		/// <summary>Trigger enter and exit between colliders whose boxes start or stop overlapping; a
		/// collider and those of its children belong to one body and never touch.</summary>
		static void Triggers()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is Collider col && col.enabled) colliders.Add(col);
				}
			}
			touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform) || !(a.isTrigger || b.isTrigger)) continue;
					bool overlap = a.bounds.Intersects(b.bounds);
					bool was = touching.Contains((a, b));
					if (overlap == was) continue;
					string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
					if (overlap) touching.Add((a, b));
					else touching.Remove((a, b));
					SendToObject(a.gameObject, message, b);
					if (!b.destroyed && b.gameObject.activeInHierarchy) SendToObject(b.gameObject, message, a);
				}
			}
		}

		static void MouseMessages()
		{
			GameObject target = null;
			float depth = float.NegativeInfinity;
			foreach (GameObject go in objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is GUIElement g && g.enabled && go.layer != 2 && g.HitTest(Input.mousePosition) && go.transform.position.z > depth)
					{
						target = go;
						depth = go.transform.position.z;
					}
				}
			}
			if (target == null && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
			{
				target = hit.collider.gameObject;
			}
			if (mouseOver != target)
			{
				if (mouseOver) SendToObject(mouseOver, "OnMouseExit");
				mouseOver = target;
				if (target) SendToObject(target, "OnMouseEnter");
			}
			if (target) SendToObject(target, "OnMouseOver");
			// OnMouseDrag and OnMouseUpAsButton are never sent, unlike Unity.
			if (target && Input.GetMouseButtonDown(0))
			{
				mousePressed = target;
				SendToObject(target, "OnMouseDown");
			}
			if (Input.GetMouseButtonUp(0) && mousePressed)
			{
				SendToObject(mousePressed, "OnMouseUp");
				mousePressed = null;
			}
		}

		static void LoadPendingScene()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) go.DestroyNow();
			}
			SceneManager.Loaded(name);
		}
	}

	/// <summary>Components the player loop moves on each frame (animations, audio, animators).</summary>
	internal interface IAdvancing
	{
		void Advance();
	}
}
