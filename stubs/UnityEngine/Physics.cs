// Stand-in for the Unity engine's physics (UnityEngine.Physics, Rigidbody, Collider, CapsuleCollider,
// BoxCollider, Collision, RaycastHit, ForceMode): a plain replacement with only the members that the
// game's scripts call, not the real engine. Each collider is the axis-aligned box of its transform
// (position and localScale); contacts come from the host (Engine.Enter, Exit, Hit); nothing moves
// bodies or resolves collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool freezeRotation;
		public bool useGravity = true;
		public Vector3 centerOfMass;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		/// <summary>Force acts over the step; Impulse is divided by the mass.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			if (mode == ForceMode.Force) velocity += force / mass * Time.deltaTime;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
	}

	public class Collider : Component
	{
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float height = 2;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		static readonly HashSet<int> ignored = new HashSet<int>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) ignored.Add(Pair(layer1, layer2));
			else ignored.Remove(Pair(layer1, layer2));
		}

		internal static bool Ignores(int layer1, int layer2) { return ignored.Contains(Pair(layer1, layer2)); }
		static int Pair(int a, int b) { return Math.Min(a, b) * 32 + Math.Max(a, b); }

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit hit;
			return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
		}

		/// <summary>The nearest active collider on the mask's layers; a box that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (GameObject g in Engine.scene)
			{
				Collider c = g.GetComponent<Collider>();
				float distance;
				if (c == null || !g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0 || !Enters(origin, d, g.transform, out distance) || distance > best) continue;
				best = distance;
				found = true;
				hitInfo = new RaycastHit { collider = c };
			}
			return found;
		}

		static bool Enters(Vector3 o, Vector3 d, Transform box, out float distance)
		{
			Vector3 c = box.position, size = box.localScale;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, cs = { c.x, c.y, c.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				float lo = cs[i] - Math.Abs(hs[i]) - os[i], hi = cs[i] + Math.Abs(hs[i]) - os[i];
				if (Math.Abs(ds[i]) < 1e-7f)
				{
					if (lo > 0 || hi < 0) { distance = 0; return false; }
					continue;
				}
				near = Math.Max(near, Math.Min(lo / ds[i], hi / ds[i]));
				far = Math.Min(far, Math.Max(lo / ds[i], hi / ds[i]));
			}
			distance = near;
			return near > 0 && near <= far;
		}
	}
}
