// Stand-in for UnityEngine (the engine): Rigidbody2D, colliders, Collision2D and FixedJoint2D. No collision detection:
// the host moves bodies each frame (Host.Step) and delivers contacts (Host.Touch / Host.Leave).
namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public RigidbodyType2D bodyType;
		public bool simulated = true;
		public float gravityScale = 1f;
		public float mass = 1f;

		public bool isKinematic
		{
			get => bodyType == RigidbodyType2D.Kinematic;
			set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
		}

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);

		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) =>
			angularVelocity += torque / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);

		// Dynamic bodies fall under gravity; kinematic ones keep their velocity; static ones stay.
		internal void Move(float dt)
		{
			if (!simulated || bodyType == RigidbodyType2D.Static) return;
			if (bodyType == RigidbodyType2D.Dynamic) velocity.y += -9.81f * gravityScale * dt;
			transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		// The velocity of the body this collider is attached to (on its object or a parent).
		internal Vector2 Velocity
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parentT)
					if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b.velocity;
				return Vector2.zero;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		internal Collision2D(Collider2D other, Vector2 relative) { collider = other; relativeVelocity = relative; }
		internal readonly Collider2D collider;
		public GameObject gameObject => collider.gameObject;
		public Vector2 relativeVelocity { get; }
	}

	public class FixedJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public bool autoConfigureConnectedAnchor = true;
	}
}
