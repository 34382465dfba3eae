// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// a plain host for the game's scripts, not a rebuilt Unity. The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => a ? (b && ReferenceEquals (a, b)) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public override string ToString () => name;
		internal Object Copy () => (Object)MemberwiseClone ();

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here: any other Object fails this cast. Unity's
			// Instantiate also copies a lone component together with its object.
			GameObject copy = Host.Clone ((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Awake (copy);
			return copy;
		}

		public static void Destroy (Object obj) => Destroy (obj, 0);
		public static void Destroy (Object obj, float t) => Host.Destroy (obj, t);

		public static T[] FindObjectsOfType<T> () where T : Object =>
			Host.Active ().SelectMany (g => g.components).OfType<T> ().ToArray ();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, awoken, inScene = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent (new Transform ());
			Host.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag is stored. Unlike Unity, no OnEnable or OnDisable runs at the call.
		/// </summary>
		public void SetActive (bool value) => active = value;

		/// <summary>Host side: puts a ready-made component on the object, as a scene file would.</summary>
		public T AddComponent<T> (T c) where T : Component
		{
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () where T : class => components.OfType<T> ().ToArray ();

		/// <summary>
		/// The object's own component is returned even when the object itself is inactive. Unity's
		/// search counts only components on active objects. Inactive children are skipped, as in
		/// Unity.
		/// </summary>
		public T GetComponentInChildren<T> () where T : class =>
			GetComponent<T> () ?? transform.children.Where (c => c.gameObject.active)
				.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);

		public void SendMessage (string method)
		{
			foreach (var b in GetComponents<MonoBehaviour> ())
				if (Host.Call (b, method) is IEnumerator routine)
					b.StartCoroutine (routine);
		}

		/// <summary>
		/// Matches the whole name only. A slash path, which Unity's Find walks down the hierarchy,
		/// finds nothing unless some object bears that exact name.
		/// </summary>
		public static GameObject Find (string name) => Host.Active ().FirstOrDefault (g => g.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => Host.Active ().FirstOrDefault (g => g.tag == tag);

		public static GameObject CreatePrimitive (PrimitiveType type)
		{
			var g = new GameObject (type.ToString ());
			g.AddComponent (new Renderer { materials = new[] { new Material () } });
			g.AddComponent (new Collider ());
			return g;
		}

		public AudioSource audio => GetComponent<AudioSource> ();
		public Animation animation => GetComponent<Animation> ();
		public Light light => GetComponent<Light> ();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem> ();
		public Renderer renderer => GetComponent<Renderer> ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public new string name => gameObject.name;
		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () where T : class => gameObject.GetComponentInChildren<T> ();
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
		public Light light => gameObject.light;
		public ParticleSystem particleSystem => gameObject.particleSystem;
		public Renderer renderer => gameObject.renderer;

		/// <summary>What the component shows on the screen; null when nothing.</summary>
		internal virtual string State => null;
		/// <summary>Called when its object wakes (first active at a frame, or instantiated).</summary>
		internal virtual void Woken () { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
		internal override string State => enabled ? Shown : GetType ().Name + " off";
		internal virtual string Shown => null;
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Host.Start (this, routine);
			return new Coroutine ();
		}

		public Coroutine StartCoroutine (string method) => StartCoroutine ((IEnumerator)Host.Call (this, method));
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get => parentTransform;
			// Setting the parent keeps localPosition and localRotation, so the object's world pose
			// changes. Unity's parent setter keeps the world pose instead.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		internal bool Within (Transform t) => this == t || parent && parent.Within (t);
		public Transform GetChild (int index) => children [index];

		public Vector3 position {
			get => parent ? parent.position + parent.rotation * localPosition : localPosition;
			set => localPosition = parent ? Quaternion.Inverse (parent.rotation) * (value - parent.position) : value;
		}

		public Quaternion rotation {
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse (parent.rotation) * value : value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public void Rotate (Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler (eulerAngles);
		public void Rotate (float x, float y, float z) => Rotate (new Vector3 (x, y, z));
	}
}
