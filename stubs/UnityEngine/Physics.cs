// Stand-in for the Unity engine (see Engine.cs): colliders as boxes, raycasts, overlap messages and
// cameras. No vehicle physics: bodies and wheels only keep what the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The box in world space, from the transform's position and scale; rotation is left out.
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 h = Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) / 2;
			min = c - h;
			max = c + h;
		}
	}

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque;
		/// <summary>
		/// Always 0 here because no wheel turns; Unity reports the wheel's rotation speed.
		/// </summary>
		public float rpm { get { return 0; } }
		public override string State() { return string.Format("wheel motor {0:F1} brake {1:F1} steer {2:F1}", motorTorque, brakeTorque, steerAngle); }
	}

	public struct WheelHit { }

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
		public override string State() { return "body" + (isKinematic ? " kinematic" : ""); }
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		internal static readonly HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		static List<BoxCollider> Boxes()
		{
			return Engine.Active().SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

		// Nearest box first; a box that holds the origin is passed over, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			Vector3 d = direction.normalized;
			foreach (BoxCollider b in Boxes()) {
				Vector3 min, max;
				b.Bounds(out min, out max);
				float near = 0, far = distance;
				bool inside = true;
				for (int i = 0; i < 3; i++) {
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
					float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					inside &= o >= lo && o <= hi;
					if (Math.Abs(v) < 1e-9) {
						if (o < lo || o > hi) far = -1;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < hit.distance)
					hit = new RaycastHit { collider = b, distance = near };
			}
			return hit.collider != null;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		// Sends OnTriggerEnter or OnCollisionEnter for the pairs that began to overlap this frame.
		internal static void Step()
		{
			List<BoxCollider> boxes = Boxes();
			var now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || !Overlap(a, b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					if (touching.Contains(pair)) continue;
					if (a.isTrigger || b.isTrigger) {
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					} else {
						// isKinematic is not looked at, so a kinematic body meeting a static or
						// kinematic box still gets OnCollisionEnter, which Unity would not send.
						Send(a, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { new ContactPoint { thisCollider = a, otherCollider = b } } });
						Send(b, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { new ContactPoint { thisCollider = b, otherCollider = a } } });
					}
				}
			// Only Enter messages exist here: a pair that leaves the set just drops out, where
			// Unity would send Stay each frame and Exit on parting.
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(Collider c, string message, object value)
		{
			Rigidbody body = c.attachedRigidbody;
			(body != null ? body.gameObject : c.gameObject).SendMessage(message, value);
		}
	}

	// An orthographic view along +z: one world unit a pixel, the screen's centre on the camera.
	public class Camera : Behaviour
	{
		public static Camera main {
			get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; }
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(p.x + c.x - Screen.width / 2f, p.y + c.y - Screen.height / 2f, p.z + c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}
}
