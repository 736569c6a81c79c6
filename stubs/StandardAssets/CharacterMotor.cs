// Stand-in for CharacterMotor, the character script of Unity's Standard Assets: only the members
// the game uses.
using UnityEngine;

/// <summary>
/// Moves the CharacterController beside it each frame: along inputMoveDirection at
/// movement.maxForwardSpeed while controllable, falling under movement.gravity, and jumping at
/// jumpSpeed when inputJump is pressed on the ground (one jump a press: inputJump must go false
/// before it jumps again; a press up to JumpBufferTime before landing still counts).
/// </summary>
public class CharacterMotor : MonoBehaviour
{
	[System.Serializable]
	public class Movement
	{
		public float maxForwardSpeed = 10.0f;
		public float gravity = 20.0f;
		public float maxFallSpeed = 20.0f;
		/// <summary>The velocity of the last frame's move (y is 0 on the ground).</summary>
		public Vector3 velocity;
		/// <summary>The velocity a moving platform adds; no platform moves the runner here.</summary>
		public Vector3 frameVelocity;
		/// <summary>Where the runner stood at the last grounded frame, and the frame before.</summary>
		public Vector3 hitPoint;
		public Vector3 lastHitPoint;
	}

	/// <summary>
	/// Riding a moving platform. The stand-in controller reports no hit objects, so no platform
	/// becomes active and these are only held.
	/// </summary>
	[System.Serializable]
	public class MovingPlatform
	{
		public bool enabled = true;
		public Transform activePlatform;
		public bool newPlatform;
	}

	/// <summary>Sliding down steep slopes; the roads have none, so it is only held.</summary>
	[System.Serializable]
	public class Sliding
	{
		public float slidingSpeed = 15.0f;
	}

	public const float JumpBufferTime = 0.2f;

	public Movement movement = new Movement();
	public MovingPlatform movingPlatform = new MovingPlatform();
	public Sliding sliding = new Sliding();
	/// <summary>Vertical speed a jump starts with: 8 reaches 1.6 above the ground at gravity 20.</summary>
	public float jumpSpeed = 8.0f;

	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump = false;
	public bool grounded = false;

	private bool canControl = true;
	private bool jumpHeld = false;
	private bool jumpPending = false;
	private float jumpPressTime;
	private CharacterController controller;

	public bool IsGrounded()
	{
		return grounded;
	}

	public void SetControllable(bool controllable)
	{
		canControl = controllable;
	}

	void Update()
	{
		if (controller == null)
		{
			controller = GetComponent<CharacterController>();
		}
		float dt = Time.deltaTime;
		Vector3 velocity = movement.velocity;

		if (canControl)
		{
			velocity.x = inputMoveDirection.x * movement.maxForwardSpeed;
			velocity.z = inputMoveDirection.z * movement.maxForwardSpeed;
		}
		else
		{
			velocity.x = 0;
			velocity.z = 0;
		}

		if (!inputJump || !canControl)
		{
			jumpHeld = false;
			jumpPending = false;
		}
		else if (!jumpHeld)
		{
			jumpHeld = true;
			jumpPending = true;
			jumpPressTime = Time.time;
		}
		if (jumpPending && Time.time - jumpPressTime > JumpBufferTime)
		{
			jumpPending = false;
		}

		if (grounded && jumpPending)
		{
			jumpPending = false;
			grounded = false;
			velocity.y = jumpSpeed;
		}
		else
		{
			velocity.y = Mathf.Max(velocity.y - movement.gravity * dt, -movement.maxFallSpeed);
		}

		controller.Move(velocity * dt);
		grounded = controller.isGrounded;

		if (grounded)
		{
			if (velocity.y < 0)
			{
				velocity.y = 0;
			}
			movement.lastHitPoint = movement.hitPoint;
			movement.hitPoint = transform.position + controller.center - Vector3.up * (controller.height * 0.5f);
		}
		movement.velocity = velocity;
	}
}
