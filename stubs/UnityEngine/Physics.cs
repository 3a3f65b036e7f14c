// Stand-in of the Unity engine's physics (Rigidbody, Collider, Physics.Raycast), not Unity itself:
// every collider is a box at its transform's position sized by its localScale; a body has mass 1.
// Layer masks and physic materials are recorded, not simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		VelocityChange
	}

	public enum PhysicMaterialCombine
	{
		Average,
		Maximum
	}

	public class PhysicMaterial
	{
		public float bounciness;
		public PhysicMaterialCombine bounceCombine;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public PhysicMaterial material = new PhysicMaterial();

		internal float Min(int axis)
		{
			return Axis(transform.position, axis) - Math.Abs(Axis(transform.localScale, axis)) / 2;
		}

		internal float Max(int axis)
		{
			return Axis(transform.position, axis) + Math.Abs(Axis(transform.localScale, axis)) / 2;
		}

		internal bool Overlaps(Collider other)
		{
			for(int axis = 0; axis < 3; axis++)
				if(Min(axis) >= other.Max(axis) || other.Min(axis) >= Max(axis))
					return false;
			return true;
		}

		internal static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool useGravity = true;
		internal readonly HashSet<Collider> touching = new HashSet<Collider>();

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;
		}

		/// <summary>
		/// Moves the body one step, pushes it out of solid boxes along the shallowest axis and
		/// tells both sides of a trigger that it starts or stops overlapping.
		/// </summary>
		internal void Step(List<Collider> colliders, float dt)
		{
			if(useGravity)
				velocity.y -= 9.81f * dt;
			velocity = velocity * (1 - drag * dt);
			transform.position += velocity * dt;
			Collider own = gameObject.collider;
			if(own == null)
				return;
			foreach(Collider solid in colliders)
				if(solid != own && !solid.isTrigger && own.Overlaps(solid))
					PushOut(own, solid);
			List<Collider> now = colliders.FindAll(c => c.isTrigger && own.Overlaps(c));
			foreach(Collider trigger in now)
				if(touching.Add(trigger))
				{
					Host.Current.Send(gameObject, "OnTriggerEnter", trigger);
					Host.Current.Send(trigger.gameObject, "OnTriggerEnter", own);
				}
			foreach(Collider trigger in new List<Collider>(touching))
				if(!now.Contains(trigger))
				{
					touching.Remove(trigger);
					// A trigger switched off leaves without a message.
					if(trigger.gameObject.active && !trigger.destroyed)
					{
						Host.Current.Send(gameObject, "OnTriggerExit", trigger);
						Host.Current.Send(trigger.gameObject, "OnTriggerExit", own);
					}
				}
		}

		void PushOut(Collider own, Collider solid)
		{
			int best = 0;
			float bestDepth = float.MaxValue;
			for(int axis = 0; axis < 3; axis++)
			{
				float depth = Math.Min(own.Max(axis), solid.Max(axis)) - Math.Max(own.Min(axis), solid.Min(axis));
				if(depth < bestDepth)
				{
					bestDepth = depth;
					best = axis;
				}
			}
			float sign = Collider.Axis(own.transform.position, best) < Collider.Axis(solid.transform.position, best) ? -1 : 1;
			Vector3 shift = new Vector3(best == 0 ? sign * bestDepth : 0, best == 1 ? sign * bestDepth : 0, best == 2 ? sign * bestDepth : 0);
			transform.position += shift;
			if(best == 0)
				velocity.x = 0;
			else if(best == 1)
				velocity.y = 0;
			else
				velocity.z = 0;
		}
	}

	/// <summary>
	/// This stub's RaycastHit holds only distance and transform, while Unity's also gives the hit
	/// point, normal and collider.
	/// </summary>
	public struct RaycastHit
	{
		public float distance;
		public Transform transform;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest solid box within distance; a box that holds the ray's origin is skipped.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float nearest = distance;
			bool found = false;
			// The layerMask argument is never read, so every active box is tested, unlike Unity,
			// which hits only colliders on the mask's layers.
			foreach(Collider box in Host.Current.Colliders())
			{
				// Trigger boxes are never hit in this stub, whereas Unity's Raycast reports
				// triggers by default.
				if(box.isTrigger)
					continue;
				float enter = 0, exit = float.MaxValue;
				bool inside = true;
				for(int axis = 0; axis < 3 && enter <= exit; axis++)
				{
					float o = Collider.Axis(origin, axis), d = Collider.Axis(dir, axis);
					float min = box.Min(axis), max = box.Max(axis);
					inside &= o > min && o < max;
					if(Math.Abs(d) < 1e-7f)
					{
						if(o < min || o > max)
							exit = -1;
						continue;
					}
					float t1 = (min - o) / d, t2 = (max - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if(inside || enter > exit || enter > nearest)
					continue;
				nearest = enter;
				found = true;
				hitInfo.distance = enter;
				hitInfo.transform = box.transform;
			}
			return found;
		}
	}
}
