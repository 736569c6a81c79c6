using UnityEngine;

/// <summary>
/// Raised when the runner turns at a junction: the new heading, the turn point, and whether the
/// road goes on from there.
/// </summary>
public delegate void delegate_ChangeDirection(SlideDirction newDirection, Vector3 turnPosition, bool createTurn);

/// <summary>
/// Moves the runner: forward run, turns, jump, slide and tilt.
/// </summary>
public class PlayerControl : MonoBehaviour {
	public GameObject Model;
	public bool bJump;
	public bool AutoMoveLeft;
	public bool AutoMoveRight;
	
	public event delegate_ChangeDirection Event_ChangeDirection;
	
	// A tilt past TiltThreshold moves the runner sideways at SideSpeed, at most MaxOffset from the
	// road's line (the line it stood on at the last turn or restart).
	public float TiltThreshold = 0.2f;
	public float SideSpeed = 4.0f;
	public float MaxOffset = 1.2f;
	// A slide lowers the controller to this share of its height, the feet staying where they are.
	public float SlideHeight = 0.5f;
	
	private Player player;
	private CharacterMotor motor;
	private CharacterController controller;
	private float standHeight;
	private Vector3 standCenter;
	private float offset;		// sideways from the road's line, to the runner's right
	private bool toCenter;
	private bool sliding;
	private float jumpTime;
	
	void Awake() {
		Init();
	}
	
	void Init() {
		if(motor != null)
			return;
		player = GetComponent<Player>();
		motor = GetComponent<CharacterMotor>();
		controller = GetComponent<CharacterController>();
		standHeight = controller.height;
		standCenter = controller.center;
	}
	
	void Update() {
		SystemControl sc = SystemControl.Instance;
		if(sc == null || (sc.CurrentState != GameState.PrepareRun && sc.CurrentState != GameState.Normal && sc.CurrentState != GameState.Beginner)) {
			motor.inputMoveDirection = Vector3.zero;
			return;
		}
		// Player.ClearState leaves the motor uncontrollable until play goes on.
		motor.SetControllable(true);
		motor.inputMoveDirection = transform.TransformDirection(Vector3.forward);
		
		// In Beginner, GestureTriger takes the swipe and hands it on through BeginnerTureDirect.
		if(sc.CurrentState == GameState.Normal)
			DoGesture(Gesture.GetInstance().GetRestult());
		
		Tilt();
		
		// The jump ends on landing; the delay lets the motor leave the ground first.
		if(bJump && motor.IsGrounded() && Time.time - jumpTime > 0.2f) {
			bJump = false;
			motor.inputJump = false;
		}
		if(sliding && !Model.animation.IsPlaying("tang"))
			Stand();
		if(!Model.animation.isPlaying && motor.IsGrounded())
			Model.animation.Play("run");
	}
	
	void DoGesture(SlideDirction dir) {
		switch(dir) {
			case SlideDirction.Left:
			case SlideDirction.Right:
				if(player.enableDirection)
					Turn(dir);
				break;
			case SlideDirction.Up:
				if(!bJump && motor.IsGrounded()) {
					Stand();
					bJump = true;
					jumpTime = Time.time;
					motor.inputJump = true;
					Model.animation.Play("jump");
					if(MusicManager.Instance != null)
						MusicManager.Instance.PlayJump();
				}
				break;
			case SlideDirction.Down:
				Model.animation.Play("tang");
				sliding = true;
				controller.height = standHeight * SlideHeight;
				controller.center = standCenter - Vector3.up * ((standHeight - controller.height) * 0.5f);
				break;
		}
	}
	
	void Turn(SlideDirction dir) {
		Vector3 e = transform.eulerAngles;
		e.y += (dir == SlideDirction.Left) ? -90 : 90;
		transform.eulerAngles = e;
		
		// Onto the new road's line through the turn point, keeping the height.
		Vector3 t = player.TurnPosition;
		Vector3 f = transform.TransformDirection(Vector3.forward);
		motor.inputMoveDirection = f;
		Vector3 p = transform.position;
		float along = (p.x - t.x) * f.x + (p.z - t.z) * f.z;
		transform.position = new Vector3(t.x + f.x * along, p.y, t.z + f.z * along);
		offset = 0;
		toCenter = false;
		AutoMoveLeft = false;
		AutoMoveRight = false;
		
		if(Event_ChangeDirection != null)
			Event_ChangeDirection(dir, t, player.createTurn);
		player.enableDirection = false;
	}
	
	void Tilt() {
		float ax = Input.acceleration.x;
		float target = offset;
		if(toCenter)
			target = 0;
		else if(ax > TiltThreshold)
			target = MaxOffset;
		else if(ax < -TiltThreshold)
			target = -MaxOffset;
		
		float step = SideSpeed * Time.deltaTime;
		float next = offset + Mathf.Clamp(target - offset, -step, step);
		AutoMoveRight = !toCenter && next > offset;
		AutoMoveLeft = !toCenter && next < offset;
		transform.position += transform.TransformDirection(Vector3.right) * (next - offset);
		offset = next;
		if(offset == target)
			toCenter = false;
	}
	
	void Stand() {
		sliding = false;
		controller.height = standHeight;
		controller.center = standCenter;
	}
	
	public void Restart() {
		Init();
		// Back onto the road's line, so a run resumed from here starts from its middle.
		transform.position -= transform.TransformDirection(Vector3.right) * offset;
		offset = 0;
		toCenter = false;
		bJump = false;
		AutoMoveLeft = false;
		AutoMoveRight = false;
		motor.inputJump = false;
		Stand();
	}
	
	public void BeginnerTureDirect(SlideDirction dir) {
		Init();
		DoGesture(dir);
	}
	
	public void DoMoveToCenter() {
		toCenter = true;
	}
	
	public string GetCurrentAnimName() {
		AnimationState s = Model.animation.Current;
		return s != null ? s.name : "";
	}
}
