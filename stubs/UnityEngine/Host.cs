// Stand-in for the Unity engine's player loop: the scene, the life cycle of behaviours (Awake, Start, Update),
// coroutines, contacts, image effects, destroys and level loading, driven one frame at a time by the host
// (the example or a test). Not a rebuilt Unity: no rendering, no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; public int after; }

		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static Dictionary<Object, double> doomed = new Dictionary<Object, double> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		internal static double now;
		internal static int frame;
		internal static int levelToLoad = -1;

		/// <summary>Builds level n: the objects a scene file would hold. Set by the host.</summary>
		public static Action<int> BuildLevel;
		/// <summary>The lines that Debug.Log and the stand-in services printed.</summary>
		public static readonly List<string> Log = new List<string> ();
		public static bool QuitRequested { get; internal set; }

		/// <summary>The objects of the loaded level, in the order they were made, with the instantiated copies.</summary>
		public static IEnumerable<GameObject> Scene => objects.Where (g => g.inScene && !g.destroyed);
		internal static IEnumerable<GameObject> Active () => Scene.Where (g => g.activeInHierarchy).ToList ();

		/// <summary>Starts a new run: no objects, time running, no saved progress.</summary>
		public static void Reset ()
		{
			Clear ();
			Log.Clear ();
			PlayerPrefs.values.Clear ();
			Time.timeScale = 1;
			QuitRequested = false;
		}

		/// <summary>Ends the scene and builds level n, as Application.LoadLevel does at the end of a frame.</summary>
		public static void Load (int n)
		{
			Clear ();
			Application.loadedLevel = n;
			levelToLoad = -1;
			BuildLevel (n);
			WakeAll ();
		}

		static void Clear ()
		{
			foreach (var g in objects)
				g.destroyed = true;
			objects.Clear (); routines.Clear (); doomed.Clear (); touching.Clear ();
		}

		/// <summary>Host side: keeps an object and its children out of the scene, as a prefab.</summary>
		public static GameObject Prefab (GameObject g)
		{
			g.inScene = false;
			foreach (var c in g.transform.children)
				Prefab (c.gameObject);
			return g;
		}

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Step (float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			frame++;
			WakeAll ();
			var live = Active ().SelectMany (g => g.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (var b in live.Where (b => !b.started && b.enabled)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (var b in live.Where (b => b.started))
				if (b.enabled && b.gameObject.activeInHierarchy)
					Call (b, "Update");
			foreach (var r in routines.ToList ())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove (r);
				else if (frame > r.after && now + 1e-6 >= r.at)
					Resume (r);
			Contacts ();
			foreach (var camera in Object.FindObjectsOfType<Camera> ().Where (c => c.enabled)) {
				var image = new RenderTexture { name = camera.gameObject.name };
				foreach (var b in camera.gameObject.GetComponents<MonoBehaviour> ().Where (b => b.enabled && Has (b, "OnRenderImage"))) {
					var next = new RenderTexture ();
					Call (b, "OnRenderImage", image, next);
					image = next;
				}
			}
			foreach (var due in doomed.Where (d => d.Value <= now + 1e-6).ToList ()) {
				doomed.Remove (due.Key);
				Remove (due.Key);
			}
			if (levelToLoad >= 0)
				Load (levelToLoad);
			Input.mouseDown = false;
			Input.keys.Clear ();
		}

		/// <summary>Runs frames of 1/30 s for the given seconds.</summary>
		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds * 30); i++)
				Step (1 / 30f);
		}

		/// <summary>Presses the mouse at screen point x, y for one frame.</summary>
		public static void Tap (float x, float y)
		{
			Input.mousePosition = new Vector3 (x, y, 0);
			Input.mouseDown = true;
			Step (1 / 30f);
		}

		/// <summary>Holds a key for one frame.</summary>
		public static void Key (KeyCode key)
		{
			Input.keys.Add (key);
			Step (1 / 30f);
		}

		static void WakeAll ()
		{
			foreach (var g in Active ())
				Awake (g);
		}

		internal static void Awake (GameObject g)
		{
			if (g.awoken || !g.activeInHierarchy)
				return;
			g.awoken = true;
			foreach (var c in g.components.ToList ()) {
				c.Woken ();
				if (c is MonoBehaviour)
					Call (c, "Awake");
			}
			foreach (var child in g.transform.children.ToList ())
				Awake (child.gameObject);
		}

		static MethodInfo Method (object target, string name) =>
			target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		static bool Has (object target, string name) => Method (target, name) != null;

		/// <summary>Calls a script's method by name, as the engine does; an exception is logged, as Unity does.</summary>
		internal static object Call (Component target, string name, params object[] args)
		{
			var m = Method (target, name);
			try {
				return m?.Invoke (target, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Say ($"{e.InnerException.GetType ().Name} in {target.GetType ().Name}.{name}: {e.InnerException.Message}");
				return null;
			}
		}

		/// <summary>What the example shows of an object: name, place, heading and its components' visible state;
		/// null for a child that is only a point (a transform and nothing else).</summary>
		public static string Describe (GameObject g)
		{
			if (!g.activeSelf)
				return g.name + ", hidden";
			var states = g.components.Select (c => c.State).Where (s => s != null).ToList ();
			if (g.components.Count == 1 && g.transform.parent)
				return null;
			var yaw = g.transform.rotation.yaw;
			return string.Join (", ", states.Prepend ($"{g.name}{(g.transform.position == Vector3.zero ? "" : " at " + g.transform.position)}{(Math.Abs (yaw) > 0.5f ? $" facing {yaw:0}°" : "")}"));
		}

		internal static void Say (string line)
		{
			Log.Add (line);
		}

		internal static void Start (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Resume (r);
		}

		static void Resume (Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Say ($"{e.GetType ().Name} in {r.owner.GetType ().Name}: {e.Message}");
				more = false;
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			r.after = frame;
			r.at = now + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
		}

		static void Contacts ()
		{
			var colliders = Object.FindObjectsOfType<Collider> ().Where (c => c.enabled).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					if (a.transform.Within (b.transform) || b.transform.Within (a.transform) || !a.Overlaps (b))
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						Send (a, "OnTriggerEnter", b);
						Send (b, "OnTriggerEnter", a);
					} else {
						Send (a, "OnCollisionEnter", new Collision (b));
						Send (b, "OnCollisionEnter", new Collision (a));
					}
				}
			touching = now;
		}

		static void Send (Collider to, string method, object arg)
		{
			foreach (var b in to.gameObject.GetComponents<MonoBehaviour> ())
				Call (b, method, arg);
		}

		internal static void Destroy (Object obj, float t)
		{
			if (obj && !doomed.ContainsKey (obj))
				doomed [obj] = now + t;
		}

		static void Remove (Object obj)
		{
			if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			} else if (obj is GameObject g) {
				foreach (var child in g.transform.children.ToList ())
					Remove (child.gameObject);
				g.transform.parent = null;
				g.destroyed = true;
				foreach (var k in g.components)
					k.destroyed = true;
			}
		}

		/// <summary>Copies an object with its children and components; fields that point inside the original
		/// point at the copy's own parts.</summary>
		internal static GameObject Clone (GameObject original)
		{
			var map = new Dictionary<Object, Object> ();
			var copy = Copy (original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component> ())
				for (var t = c.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var v = f.GetValue (c);
						if (v is Object o && map.TryGetValue (o, out var mine))
							f.SetValue (c, mine);
						else if (v is Object[] array && array.Any (map.ContainsKey)) {
							var a = (Object[])array.Clone ();
							for (int i = 0; i < a.Length; i++)
								if (a [i] != null && map.TryGetValue (a [i], out var m))
									a [i] = m;
							f.SetValue (c, a);
						}
					}
			return copy;
		}

		static GameObject Copy (GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (g.name) { tag = g.tag, active = g.active };
			map [g] = copy;
			map [g.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			foreach (var c in g.components.Where (c => !(c is Transform))) {
				var k = (Component)c.Copy ();
				if (k is Behaviour b)
					b.started = false;
				map [c] = copy.AddComponent (k);
			}
			foreach (var child in g.transform.children)
				Copy (child.gameObject, copy.transform, map);
			return copy;
		}
	}
}
