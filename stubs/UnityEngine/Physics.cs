// Stand-in for the Unity engine, which can't run here: vectors, rotations and box physics.
using System;
using System.Collections.Generic;
using System.Linq;
using Vec = System.Numerics.Vector3;
using Quat = System.Numerics.Quaternion;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;
	public static readonly Vector3 zero = new Vector3(), up = new Vector3(0, 1, 0);
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	internal Vector3(Vec v) : this(v.X, v.Y, v.Z) { }
	internal Vec N => new Vec(x, y, z);
	public float magnitude => N.Length();
	public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.N);
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.N * f);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public override string ToString() => "(" + Round(x) + ", " + Round(y) + ", " + Round(z) + ")";
	static float Round(float v) => MathF.Round(v, 2) + 0f;
}

public struct Quaternion {
	const float Rad = MathF.PI / 180;
	Quat q;
	public static readonly Quaternion identity = new Quaternion(Quat.Identity);
	Quaternion(Quat q) => this.q = q;
	// Turns about z, then x, then y.
	public static Quaternion Euler(Vector3 euler) => new Quaternion(Quat.CreateFromYawPitchRoll(euler.y * Rad, euler.x * Rad, euler.z * Rad));
	public Vector3 eulerAngles => Angles(this * new Vector3(0, 0, 1), Degrees(MathF.Atan2((this * new Vector3(1, 0, 0)).y, (this * Vector3.up).y)));
	public static Quaternion LookRotation(Vector3 forward) => Euler(Angles(forward, 0));
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(Quat.Lerp(a.q, b.q, t));
	internal static Quaternion Inverse(Quaternion a) => new Quaternion(Quat.Inverse(a.q));
	internal static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(Quat.CreateFromAxisAngle(axis.normalized.N, angle * Rad));
	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
	public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(Vec.Transform(v.N, a.q));
	static Vector3 Angles(Vector3 f, float roll) => new Vector3(Degrees(MathF.Atan2(-f.y, MathF.Sqrt(f.x * f.x + f.z * f.z))), Degrees(MathF.Atan2(f.x, f.z)), roll);
	static float Degrees(float radians) => (radians / Rad + 360) % 360;
}

public class Collider : Component {
	public Vector3 center, size;
	public bool enabled = true, isTrigger;
	/// <summary>
	/// Boxes stay aligned to the world axes whatever the transform's rotation, unlike Unity, where
	/// a BoxCollider turns with its object.
	/// </summary>
	internal Vector3 min => transform.position + center - size * 0.5f;
	internal Vector3 max => transform.position + center + size * 0.5f;
	internal bool Touches(Collider o) {
		Vector3 a = min - o.max, b = o.min - max;
		return new[] { a.x, a.y, a.z, b.x, b.y, b.z }.Max() <= 0.01f;
	}
	// Moves through what is beside it; true when it comes to rest on top of a solid collider.
	internal bool MoveBy(Vector3 motion) {
		float bottom = min.y;
		bool landed = false;
		transform.position += motion;
		foreach (Collider o in Physics.Solids(this)) if (Touches(o) && bottom >= o.max.y - 0.01f) {
			transform.position += new Vector3(0, o.max.y - min.y, 0);
			landed = true;
		}
		return landed;
	}
}

public class BoxCollider : Collider { }

public class CharacterController : Collider {
	public bool isGrounded;
	public void Move(Vector3 motion) => isGrounded = MoveBy(motion);
}

public class Rigidbody : Component {
	public float mass = 1;
	public bool useGravity = true;
	public RigidbodyConstraints constraints;
	internal Vector3 velocity;
	internal List<Collider> touching = new();
	public void AddForce(Vector3 force) => velocity += force * (Time.deltaTime / mass);
}

public enum RigidbodyConstraints { None, FreezeAll }

public class Collision { }

public struct Ray { internal Vector3 origin, direction; }

public struct RaycastHit { public Transform transform; }

public class Camera : Component {
	// 60 degrees of vertical field of view.
	public Ray ScreenPointToRay(Vector3 position) {
		Vector3 d = new Vector3(position.x - Screen.width / 2, position.y - Screen.height / 2, Screen.height * 0.866f);
		return new Ray { origin = transform.position, direction = (transform.rotation * d).normalized };
	}
}

public static class Physics {
	static Collider[] Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
	internal static IEnumerable<Collider> Solids(Collider self) => Colliders().Where(c => !c.isTrigger && c != self);
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
		hit = new RaycastHit();
		foreach (Collider c in Colliders()) {
			Vec a = (c.min - ray.origin).N / ray.direction.N, b = (c.max - ray.origin).N / ray.direction.N, near = Vec.Min(a, b), far = Vec.Max(a, b);
			float enter = Math.Max(Math.Max(near.X, near.Y), Math.Max(near.Z, 0));
			if (enter <= Math.Min(Math.Min(far.X, far.Y), far.Z) && enter <= distance) {
				distance = enter;
				hit.transform = c.transform;
			}
		}
		return hit.transform;
	}
	public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c => Vec.Distance(Vec.Clamp(position.N, c.min.N, c.max.N), position.N) <= radius).ToArray();
	// Bodies (each with a collider) fall, move and land, then the collision and trigger messages.
	internal static void Step() {
		foreach (Rigidbody b in Object.FindObjectsOfType<Rigidbody>().Where(b => b)) {
			Collider c = b.GetComponent<Collider>();
			if (b.constraints != RigidbodyConstraints.FreezeAll) {
				if (b.useGravity) b.velocity.y -= 9.81f * Time.deltaTime;
				if (c.MoveBy(b.velocity * Time.deltaTime)) b.velocity.y = 0;
			}
			List<Collider> now = Solids(c).Where(c.Touches).ToList();
			foreach (Collider o in now.Except(b.touching)) b.gameObject.Send("OnCollisionEnter", new Collision());
			b.touching = now;
		}
		// Only the trigger's own object gets OnTriggerStay, unlike Unity, which also sends it to
		// the other collider's object.
		foreach (Collider t in Colliders()) if (t.isTrigger) foreach (Collider o in Colliders()) if (o != t && t.Touches(o)) t.gameObject.Send("OnTriggerStay", o);
	}
}
