// Stand-in for Unity's physics queries and camera rays: a collider is an axis-aligned box around its object's
// position; the camera is orthographic, one screen pixel per world unit, the 800x480 screen centred on it.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		/// <summary>
		/// Always the hit collider's own transform in this stub, whereas Unity gives the attached
		/// Rigidbody's transform when there is one.
		/// </summary>
		public Transform transform => collider ? collider.transform : null;
	}

	public class Collider : Component
	{
		/// <summary>
		/// Each axis of size is the box's full world width, not scaled by the transform as a Unity
		/// BoxCollider's size is.
		/// </summary>
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		public bool enabled = true;

		bool Holds (Vector3 p) =>
			Enumerable.Range (0, 3).All (i => Math.Abs (p [i] - transform.position [i]) < size [i] / 2 + 1e-4f);

		internal bool Overlaps (Collider other) =>
			Enumerable.Range (0, 3).All (i => Math.Abs (other.transform.position [i] - transform.position [i]) < (size [i] + other.size [i]) / 2);

		/// <summary>Where along the ray it enters the box, or null.</summary>
		internal float? Entry (Ray ray)
		{
			if (Holds (ray.origin))
				return null;
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin [i], d = ray.direction [i];
				float min = transform.position [i] - size [i] / 2, max = min + size [i];
				if (Math.Abs (d) < 1e-7f) {
					if (o < min || o > max)
						return null;
					continue;
				}
				float t1 = (min - o) / d, t2 = (max - o) / d;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
				if (near > far)
					return null;
			}
			return near;
		}
	}

	public class Collision
	{
		public readonly Collider collider;
		public Collision (Collider collider) { this.collider = collider; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hit) => Raycast (ray.origin, ray.direction, out hit);

		/// <summary>The nearest collider along the ray, skipping one that holds the ray's origin.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			var ray = new Ray (origin, direction);
			hit = default;
			foreach (var c in Object.FindObjectsOfType<Collider> ().Where (c => c.enabled)) {
				var t = c.Entry (ray);
				if (t != null && (!hit.collider || t < hit.distance))
					hit = new RaycastHit { collider = c, distance = t.Value, point = ray.origin + ray.direction * t.Value };
			}
			return hit.collider;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType<Camera> ().FirstOrDefault (c => c.enabled && c.gameObject.tag == "MainCamera");

		public Ray ScreenPointToRay (Vector3 p) =>
			new Ray (transform.position + transform.right * (p.x - 400) + transform.up * (p.y - 240), transform.forward);

		public Ray ViewportPointToRay (Vector3 p) => ScreenPointToRay (new Vector3 (p.x * 800, p.y * 480, 0));

		internal override string State => "camera " + (enabled ? "on" : "off");
	}
}
