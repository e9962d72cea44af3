/*
 * Stand-in for the Unity engine's physics, kept simple: box colliders (rotation ignored), a
 * terrain's flat top, raycasts, and cars on WheelColliders driving on the ground plane. A moving
 * body that runs into a box stops where it was; triggers report entering and leaving.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public struct WheelFrictionCurve {
		public float stiffness;
	}

	public struct WheelHit {
		public Vector3 point;
		public float forwardSlip, sidewaysSlip;
		public Collider collider;
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity, centerOfMass;
		public bool freezeRotation;
	}

	public class FixedJoint : Component {
		public float breakForce = float.PositiveInfinity;
	}

	public class Collider : Component {
		public bool isTrigger;
		internal virtual bool Hit(Vector3 o, Vector3 d, out float t) { t = 0; return false; }
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		internal void Bounds(Vector3 shift, out Vector3 min, out Vector3 max) {
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s) + shift, b = Vector3.Scale(size, s);
			Vector3 h = new Vector3(Math.Abs(b.x), Math.Abs(b.y), Math.Abs(b.z)) / 2;
			min = c - h;
			max = c + h;
		}
		// a box that holds the origin is not hit
		internal override bool Hit(Vector3 o, Vector3 d, out float t) {
			Vector3 min, max;
			Bounds(Vector3.zero, out min, out max);
			float near = 0, far = float.MaxValue;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			bool inside = true;
			for (int i = 0; i < 3; i++) {
				inside &= oo[i] > lo[i] && oo[i] < hi[i];
				if (Math.Abs(dd[i]) < 1e-9f) {
					if (oo[i] < lo[i] || oo[i] > hi[i]) { t = 0; return false; }
					continue;
				}
				float a = (lo[i] - oo[i]) / dd[i], b = (hi[i] - oo[i]) / dd[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			t = near;
			return !inside && near <= far;
		}
	}

	// the terrain's flat top over its size
	public class TerrainCollider : Collider {
		internal override bool Hit(Vector3 o, Vector3 d, out float t) {
			Vector3 p = transform.position, s = GetComponent<Terrain>().terrainData.size;
			t = Math.Abs(d.y) < 1e-9f ? -1 : (p.y - o.y) / d.y;
			Vector3 q = o + d * t;
			return t >= 0 && q.x >= p.x && q.x <= p.x + s.x && q.z >= p.z && q.z <= p.z + s.z;
		}
	}

	public class WheelCollider : Collider {
		public float radius = 0.5f, suspensionDistance = 0.3f, wheelDampingRate = 0.25f;
		public float motorTorque, brakeTorque, steerAngle, rpm;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
		internal bool grounded;
		internal WheelHit hit;
		public bool GetGroundHit(out WheelHit h) { h = hit; return grounded; }
	}

	public static class Physics {
		internal static HashSet<KeyValuePair<Collider, Collider>> inside = new HashSet<KeyValuePair<Collider, Collider>>();

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			Vector3 d = direction.normalized;
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject g in Host.scene)
				foreach (Component k in g.comps) {
					Collider c = k as Collider;
					float t;
					// Every trigger collider is skipped here, unlike Unity, whose raycasts hit
					// triggers by default unless queriesHitTriggers is turned off.
					if (c != null && !c.isTrigger && c.Hit(origin, d, out t) && t <= maxDistance && t < hit.distance && g.activeInHierarchy)
						hit = new RaycastHit { point = origin + d * t, distance = t, collider = c };
				}
			return hit.collider != null;
		}

		internal static void Step(float dt) {
			List<BoxCollider> boxes = Host.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<BoxCollider>()).ToList();
			foreach (Rigidbody rb in Host.Objects().SelectMany(g => g.comps.OfType<Rigidbody>()).ToList())
				if (!rb.destroyed && rb.gameObject.activeInHierarchy) Move(rb, boxes, dt);
		}

		static void Move(Rigidbody rb, List<BoxCollider> boxes, float dt) {
			Transform tr = rb.transform;
			List<GameObject> own = Host.Tree(rb.gameObject).ToList();
			List<WheelCollider> wheels = own.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<WheelCollider>()).ToList();
			if (wheels.Count > 0) Drive(rb, wheels, dt);
			if (rb.velocity == Vector3.zero) return;
			// No gravity acts on the body here; it moves only by its velocity, whereas a Unity
			// Rigidbody falls under gravity by default.
			Vector3 old = tr.position, shift = rb.velocity * dt;
			tr.position = old + shift;
			BoxCollider box = rb.GetComponent<BoxCollider>();
			if (box == null) return;
			Vector3 min, max, min0, max0;
			box.Bounds(Vector3.zero, out min, out max);
			box.Bounds(-shift, out min0, out max0);
			List<BoxCollider> others = boxes.Where(b => !b.destroyed && b.gameObject.activeInHierarchy && !own.Contains(b.gameObject)).ToList();
			foreach (BoxCollider o in others.Where(b => !b.isTrigger && Overlap(min, max, b) && !Overlap(min0, max0, b))) {
				Vector3 omin, omax;
				o.Bounds(Vector3.zero, out omin, out omax);
				Rigidbody orb = o.GetComponent<Rigidbody>();
				Vector3 rel = rb.velocity - (orb == null ? Vector3.zero : orb.velocity);
				Vector3 c = (min + max) / 2, oc = (omin + omax) / 2, n = Vector3.zero;
				float[] depth = { Math.Min(max.x, omax.x) - Math.Max(min.x, omin.x), Math.Min(max.y, omax.y) - Math.Max(min.y, omin.y), Math.Min(max.z, omax.z) - Math.Max(min.z, omin.z) };
				int axis = Array.IndexOf(depth, depth.Min());
				if (axis == 0) n.x = Math.Sign(c.x - oc.x);
				if (axis == 1) n.y = Math.Sign(c.y - oc.y);
				if (axis == 2) n.z = Math.Sign(c.z - oc.z);
				Vector3 p = new Vector3(Mathf.Clamp(c.x, omin.x, omax.x), Mathf.Clamp(c.y, omin.y, omax.y), Mathf.Clamp(c.z, omin.z, omax.z));
				Host.Send(rb.gameObject, "OnCollisionEnter", new Collision { relativeVelocity = rel, contacts = new[] { new ContactPoint { point = p, normal = n } } });
				Host.Send(o.gameObject, "OnCollisionEnter", new Collision { relativeVelocity = rel, contacts = new[] { new ContactPoint { point = p, normal = -n } } });
				FixedJoint joint = o.GetComponent<FixedJoint>();
				if (joint != null && joint.breakForce < rb.mass * rel.magnitude / dt) {
					Host.Kill(joint);
					// The message carries the joint's breakForce threshold, whereas Unity passes
					// the force that was applied to break the joint.
					Host.Send(o.gameObject, "OnJointBreak", joint.breakForce);
				}
				tr.position = old;
				rb.velocity = Vector3.zero;
				box.Bounds(Vector3.zero, out min, out max);
			}
			foreach (BoxCollider o in others.Where(b => b.isTrigger)) {
				KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(box, o);
				// Only the trigger's object gets OnTriggerEnter and OnTriggerExit here, and a body
				// without a BoxCollider never enters a trigger; Unity also sends these messages to
				// the moving body's object.
				if (Overlap(min, max, o) && inside.Add(pair)) Host.Send(o.gameObject, "OnTriggerEnter", box);
				if (!Overlap(min, max, o) && inside.Remove(pair)) Host.Send(o.gameObject, "OnTriggerExit", box);
			}
		}

		// a car on the ground plane: grounded wheels push and brake along the body's forward, the
		// steering wheels turn it
		static void Drive(Rigidbody rb, List<WheelCollider> wheels, float dt) {
			Transform tr = rb.transform;
			float v = Vector3.Dot(rb.velocity, tr.forward), push = 0, brake = 0, steer = 0, zmin = float.MaxValue, zmax = float.MinValue;
			int steering = 0;
			foreach (WheelCollider w in wheels) {
				RaycastHit h;
				// Each wheel only probes straight down its own up axis for radius plus suspension
				// travel, with no suspension spring or tyre-friction model as in Unity's
				// WheelCollider.
				w.grounded = Raycast(w.transform.position, -w.transform.up, out h, w.radius + w.suspensionDistance);
				w.hit = new WheelHit { point = h.point, collider = h.collider };
				if (w.grounded) {
					push += w.motorTorque / w.radius;
					brake += w.brakeTorque / w.radius;
				}
				// a NaN angle (a traffic car aiming at the point it stands on) turns nothing
				if (w.steerAngle != 0 && !float.IsNaN(w.steerAngle)) { steer += w.steerAngle; steering++; }
				float z = tr.InverseTransformPoint(w.transform.position).z;
				zmin = Math.Min(zmin, z);
				zmax = Math.Max(zmax, z);
			}
			v += push / rb.mass * dt;
			float stop = brake / rb.mass * dt;
			v = Math.Abs(v) <= stop ? 0 : v - Math.Sign(v) * stop;
			float tan = steering > 0 ? (float)Math.Tan(steer / steering * Mathf.Deg2Rad) : 0, wheelbase = zmax - zmin > 0.1f ? zmax - zmin : 1;
			tr.rotation = Quaternion.AngleAxis(v * tan / wheelbase * dt * Mathf.Rad2Deg, Vector3.up) * tr.rotation;
			rb.velocity = tr.forward * v;
			foreach (WheelCollider w in wheels) {
				// a wheel whose brake beats its motor locks
				bool locked = w.brakeTorque > 0 && w.brakeTorque >= Math.Abs(w.motorTorque);
				w.rpm = locked ? 0 : v / (2 * (float)Math.PI * w.radius) * 60;
				w.hit.forwardSlip = (w.rpm * 2 * (float)Math.PI * w.radius / 60 - v) / Math.Max(Math.Abs(v), 1);
				w.hit.sidewaysSlip = v * v * tan / wheelbase / (9.81f * w.sidewaysFriction.stiffness);
			}
		}

		static bool Overlap(Vector3 min, Vector3 max, BoxCollider b) {
			Vector3 bmin, bmax;
			b.Bounds(Vector3.zero, out bmin, out bmax);
			return min.x < bmax.x && max.x > bmin.x && min.y < bmax.y && max.y > bmin.y && min.z < bmax.z && max.z > bmin.z;
		}
	}
}
