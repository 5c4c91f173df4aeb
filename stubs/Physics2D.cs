// Stand-in for the game engine's 2D physics (the engine can't be had here). Bodies move by their
// velocities and gravity; there is no collision detection: the host reports collisions
// (Host.ReportCollision) and they are delivered as the engine delivers them. Also the engine's
// layer names (the game's project settings) and its profiler, which records nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		float angle;

		public Vector2 velocity;

		/// <summary>
		/// In degrees per second.
		/// </summary>
		public float angularVelocity;

		public float gravityScale = 1f;

		public Vector2 position
		{
			get => transform.position;
			set => transform.position = value;
		}

		/// <summary>
		/// In degrees, about z; it is not wrapped to a turn.
		/// </summary>
		public float rotation
		{
			get => angle;
			set
			{
				angle = value;
				transform.rotation = Quaternion.Euler(0f, 0f, value);
			}
		}

		/// <summary>
		/// The world point in the body's space: relative to its position, unturned by its rotation.
		/// </summary>
		public Vector2 GetPoint(Vector2 point) => Quaternion.Inverse(Quaternion.Euler(0f, 0f, angle)) * (Vector3)(point - position);

		/// <summary>
		/// The velocity of a point given in the body's space: the body's velocity plus that of its
		/// turn.
		/// </summary>
		public Vector2 GetRelativePointVelocity(Vector2 relativePoint)
		{
			Vector2 arm = Quaternion.Euler(0f, 0f, angle) * (Vector3)relativePoint;
			return velocity + new Vector2(-arm.y, arm.x) * (angularVelocity * Mathf.Deg2Rad);
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		/// <summary>
		/// Moves the scene's bodies by one step of their velocity, their gravity and angular velocity.
		/// </summary>
		public static void Simulate(float step)
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				body.velocity += gravity * (body.gravityScale * step);
				body.position += body.velocity * step;
				body.rotation += body.angularVelocity * step;
			}
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class CapsuleCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(0.5f, 1f);
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public float normalImpulse;
	}

	/// <summary>
	/// What a behaviour is told of a collision: the other collider and the contacts.
	/// </summary>
	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 normal { get; set; }
	}

	public struct LayerMask
	{
		/// <summary>
		/// The layers of the game's project settings.
		/// </summary>
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Zombie", "Protagonist", "Enemy" };

		public static int NameToLayer(string layerName) => layers.IndexOf(layerName);
	}
}

namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		public static void BeginSample(string name)
		{
		}

		public static void EndSample()
		{
		}
	}
}
