// Stand-in for the Unity engine: plain box physics. Boxes lie along the world axes, bodies have a
// mass of 1, fall under gravity, rest on the top of solid boxes and turn while airborne.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		internal float lastBottom = float.MinValue;

		/// <summary>
		/// Moves the body at once, whereas Unity applies MovePosition during the next physics step.
		/// </summary>
		public void MovePosition (Vector3 position)
		{
			transform.position = position;
		}

		public void AddRelativeForce (Vector3 force, ForceMode mode)
		{
			velocity += transform.rotation * force;
		}

		/// <summary>Adds radians per second about the body's own axes.</summary>
		public void AddRelativeTorque (Vector3 torque, ForceMode mode)
		{
			// Adds the torque straight to angularVelocity. Unity divides an impulse torque by the
			// body's inertia tensor, so the same torque turns a body differently there.
			angularVelocity += transform.rotation * torque;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>A box of size around the object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);

		/// <summary>
		/// These extents ignore the object's rotation and scale, so a turned box keeps its unturned
		/// extents; Unity's BoxCollider turns with its transform.
		/// </summary>
		internal Vector3 min { get { return transform.position - size / 2; } }
		internal Vector3 max { get { return transform.position + size / 2; } }
	}

	public class Collision
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics
	{
		const float touching = 0.001f;
		static readonly Vector3 gravity = new Vector3 (0, -9.81f, 0);
		internal static HashSet<KeyValuePair<BoxCollider, BoxCollider>> contacts = new HashSet<KeyValuePair<BoxCollider, BoxCollider>> ();

		/// <summary>True when a box lies within distance along the ray; boxes that hold origin are skipped.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, float distance)
		{
			direction = direction / direction.magnitude;
			foreach (BoxCollider box in Host.Components<BoxCollider> ()) {
				float near = 0, far = distance, inside = 0;
				for (int axis = 0; axis < 3; axis++) {
					float o = Axis (origin, axis), d = Axis (direction, axis), min = Axis (box.min, axis), max = Axis (box.max, axis);
					if (o >= min && o <= max)
						inside++;
					if (d == 0) {
						if (o < min || o > max)
							far = -1;
					} else {
						near = Math.Max (near, Math.Min ((min - o) / d, (max - o) / d));
						far = Math.Min (far, Math.Max ((min - o) / d, (max - o) / d));
					}
				}
				if (inside < 3 && near <= far)
					return true;
			}
			return false;
		}

		internal static void Step (float dt)
		{
			List<BoxCollider> boxes = Host.Components<BoxCollider> ();
			foreach (Rigidbody body in Host.Components<Rigidbody> ()) {
				BoxCollider box = body.GetComponent<BoxCollider> ();
				if (body.isKinematic || box == null)
					continue;
				Transform t = body.transform;
				// A body that stood above a box at the last step or now comes down on it, even when
				// moved into it since.
				float bottom = Math.Max (box.min.y, body.lastBottom);
				body.velocity += gravity * dt;
				t.position += body.velocity * dt;
				bool grounded = false;
				foreach (BoxCollider other in boxes) {
					if (other.gameObject != body.gameObject && !other.isTrigger && Overlap (box, other) && bottom >= other.max.y - touching) {
						t.position = new Vector3 (t.position.x, other.max.y + box.size.y / 2, t.position.z);
						body.velocity = new Vector3 (body.velocity.x, Math.Max (body.velocity.y, 0), body.velocity.z);
						grounded = true;
					}
				}
				body.lastBottom = box.min.y;
				if (grounded)
					body.angularVelocity = Vector3.zero;
				else if (body.angularVelocity.magnitude > 0)
					t.rotation = Quaternion.Turn (body.angularVelocity, body.angularVelocity.magnitude * dt) * t.rotation;
			}

			HashSet<KeyValuePair<BoxCollider, BoxCollider>> now = new HashSet<KeyValuePair<BoxCollider, BoxCollider>> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes [i], b = boxes [j];
					if (a.gameObject != b.gameObject && (a.rigidbody != null || b.rigidbody != null) && Overlap (a, b)) {
						KeyValuePair<BoxCollider, BoxCollider> pair = new KeyValuePair<BoxCollider, BoxCollider> (a, b);
						now.Add (pair);
						if (!contacts.Contains (pair))
							Touch (a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
					}
				}
			}
			// Only OnCollisionEnter, OnTriggerEnter and OnTriggerExit are sent; Unity also sends
			// OnCollisionStay, OnCollisionExit and OnTriggerStay.
			foreach (KeyValuePair<BoxCollider, BoxCollider> pair in contacts)
				if (!now.Contains (pair) && (pair.Key.isTrigger || pair.Value.isTrigger))
					Touch (pair.Key, pair.Value, "OnTriggerExit");
			contacts = now;
		}

		static void Touch (Collider a, Collider b, string message)
		{
			Host.Send (a.gameObject, message, message == "OnCollisionEnter" ? (object)new Collision { gameObject = b.gameObject } : b);
			Host.Send (b.gameObject, message, message == "OnCollisionEnter" ? (object)new Collision { gameObject = a.gameObject } : a);
		}

		static bool Overlap (BoxCollider a, BoxCollider b)
		{
			for (int axis = 0; axis < 3; axis++)
				if (Axis (a.min, axis) > Axis (b.max, axis) + touching || Axis (b.min, axis) > Axis (a.max, axis) + touching)
					return false;
			return true;
		}

		static float Axis (Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}
	}
}
