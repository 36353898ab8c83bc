// Stand-in for the Unity engine: plain physics. Bodies fall with gravity slowed by drag; colliders
// are taken as spheres around their centre, and overlapping pairs get trigger or collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		internal Vector3 velocity;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		/// <summary>
		/// A force over one physics step.
		/// </summary>
		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
			{
				velocity += force / mass * Time.fixedDeltaTime;
			}
		}

		/// <summary>
		/// Unity moves the body to the target during the next physics step; this stub sets the
		/// transform at once, whether or not the body is kinematic.
		/// </summary>
		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}

		public void MoveRotation(Quaternion rotation)
		{
			transform.rotation = rotation;
		}

		/// <summary>
		/// Only linear motion is simulated here: there is no angular velocity or torque, so the
		/// FreezeRotation flags do nothing, and overlapping bodies are never pushed apart, unlike
		/// Unity.
		/// </summary>
		internal void Step(float dt)
		{
			if (isKinematic)
			{
				return;
			}
			if (useGravity)
			{
				velocity += Physics.gravity * dt;
			}
			velocity *= Math.Max(0f, 1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 center;

		public Rigidbody attachedRigidbody
		{
			get { return GetComponentInParent<Rigidbody>(); }
		}

		internal virtual float Radius
		{
			get { return 0.5f; }
		}

		internal Vector3 WorldCenter
		{
			get { return transform.TransformPoint(center); }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Radius
		{
			get { return radius; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override float Radius
		{
			get { return size.magnitude / 2f; }
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;

		internal override float Radius
		{
			get { return Math.Max(radius, height / 2f); }
		}
	}

	public class CharacterController : CapsuleCollider
	{
		/// <summary>
		/// Unity's Move slides the controller along colliders, applies its slope and step limits
		/// and returns CollisionFlags; this stub just adds the motion to the position and returns
		/// nothing.
		/// </summary>
		public void Move(Vector3 motion)
		{
			transform.position += motion;
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>
		/// Off, as the scripts expect of this project's physics settings: queries pass through triggers;
		/// HumanController switches off the held body's box collider so that a later grab misses it.
		/// </summary>
		public static bool queriesHitTriggers = false;
		static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore)
			{
				ignored.Add(Tuple.Create(collider1, collider2));
				ignored.Add(Tuple.Create(collider2, collider1));
			}
			else
			{
				ignored.Remove(Tuple.Create(collider1, collider2));
				ignored.Remove(Tuple.Create(collider2, collider1));
			}
		}

		/// <summary>
		/// Unlike Unity's overloads, there is no layer mask, so every enabled collider on an active
		/// object is tested.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => (queriesHitTriggers || !c.isTrigger) && Vector3.Distance(position, c.WorldCenter) <= radius + c.Radius).ToArray();
		}

		internal static void Reset()
		{
			ignored.Clear();
			contacts.Clear();
		}

		static List<Collider> Colliders()
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		/// <summary>
		/// Moves the bodies, then sends Enter, Stay and Exit messages for the pairs that meet.
		/// </summary>
		internal static void Step()
		{
			foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
			{
				body.Step(Time.fixedDeltaTime);
			}
			List<Collider> colliders = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					if (CanMeet(a, b) && Vector3.Distance(a.WorldCenter, b.WorldCenter) <= a.Radius + b.Radius)
					{
						now.Add(Tuple.Create(a, b));
					}
				}
			}
			HashSet<Tuple<Collider, Collider>> before = contacts;
			contacts = now;
			foreach (Tuple<Collider, Collider> pair in now)
			{
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				if (!before.Contains(pair))
				{
					Send(pair, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger);
				}
				else if (!trigger)
				{
					Send(pair, "OnCollisionStay", false);
				}
			}
			foreach (Tuple<Collider, Collider> pair in before.Where(p => !now.Contains(p) && p.Item1.enabled && p.Item2.enabled && CanMeet(p.Item1, p.Item2)))
			{
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				Send(pair, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger);
			}
		}

		/// <summary>
		/// Two live colliders on unrelated objects, not ignored, with a body or controller among them.
		/// A character controller meets triggers only, as it gets no collision messages.
		/// </summary>
		static bool CanMeet(Collider a, Collider b)
		{
			if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || ignored.Contains(Tuple.Create(a, b)))
			{
				return false;
			}
			if ((a is CharacterController || b is CharacterController) && !a.isTrigger && !b.isTrigger)
			{
				return false;
			}
			Rigidbody bodyA = a.attachedRigidbody;
			Rigidbody bodyB = b.attachedRigidbody;
			if (bodyA == null && bodyB == null && !(a is CharacterController) && !(b is CharacterController))
			{
				return false;
			}
			return (bodyA == null || bodyA != bodyB) && !IsAncestor(a.transform, b.transform) && !IsAncestor(b.transform, a.transform);
		}

		static bool IsAncestor(Transform ancestor, Transform t)
		{
			for (; t != null; t = t.parent)
			{
				if (t == ancestor)
				{
					return true;
				}
			}
			return false;
		}

		static void Send(Tuple<Collider, Collider> pair, string message, bool trigger)
		{
			Deliver(pair.Item1, pair.Item2, message, trigger);
			Deliver(pair.Item2, pair.Item1, message, trigger);
		}

		static void Deliver(Collider to, Collider other, string message, bool trigger)
		{
			if (!to || !other)
			{
				return;
			}
			object argument = trigger ? (object)other : new Collision { collider = other };
			foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().Where(s => s.awakened).ToList())
			{
				Engine.Call(script, message, argument);
			}
		}
	}
}
