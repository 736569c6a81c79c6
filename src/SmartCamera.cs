/*
 * Drives the camera through a CameraState machine in LateUpdate, so it moves after other objects
 * have updated. In the menu the player tilts it with keyboard axes on desktop or the accelerometer
 * elsewhere. When the game reaches PrepareRun while the camera is in Start, it glides to a fixed
 * point and then turns to face Target. After ChangeState(Follow) it trails behind Target at a
 * shrinking distance and a set height. GameFail freezes it, random shake applies only during
 * Normal play, and Restart restores the pose captured in Start.
 */
using UnityEngine;

public class SmartCamera : MonoBehaviour
{
    public Transform Target;
    public Transform Player;

    public float Damping_LookAt = 6.0f;
    public float Damping_FollowRotation = 3.0f;
    public float Damping_FollowHeight = 2.0f;

    public float Follow_Height = 5f;
    public float Aim_FollowHeight = 2f;
    public float Aim_Distance = 5f;

    public CameraState CurrentState;
    public float CurrentGroundHeight;
    public SystemControl SystemControlIns;
    public MusicManager MusicManagerIns;

    /// <summary>
    /// Raised once MoveToAim reaches StartAimPos on every axis.
    /// </summary>
    public event MoveToStartAim event_MoveToStartAim;
    private Vector3 followPosition = Vector3.zero;

    private Vector3 CurrentTargetLocation;
    private Quaternion CurrentRotation;

    private float distance = 10.0f;
    private float wantedRotationAngle;
    private float currentRotationAngle;
    private float wantedHeight;
    private float currentHeight;

    /// <summary>
    /// Distance still to be removed from distance in Follow; 0 means the trailing gap has settled.
    /// </summary>
    private float distancedx;
    private float targetinitY;
    /// <summary>
    /// Follow blend factor for x and z, growing from 0 to 1 over one second.
    /// </summary>
    private float changedx;

    private Vector3 StartPosition = Vector3.zero;
    private Vector3 StartAngle = Vector3.zero;
    private float currentheightAdd;
    private float currentheightOld_target;

    private float ShakeTime = 0;

    private Vector3 StartAimPos;
    private Vector3 MenuAimPos;
    private Vector3 MenuEuler;

    void Start()
    {
        // Freezing rotation stops physics from turning the camera, which is oriented by code
        // alone.
        if (rigidbody != null)
        {
            rigidbody.freezeRotation = true;
        }
        currentheightAdd = this.Player.position.y;
        currentheightOld_target = Target.position.y;

        StartAimPos = new Vector3(6, 7, 24);
        MenuAimPos = new Vector3(0, 6.87f, 17.6f);
        MenuEuler = new Vector3(8.3f, 180, 0);

        if (StartPosition == Vector3.zero)
        {
            StartPosition = transform.position;
            StartAngle = transform.eulerAngles;
        }
    }

    public void Restart()
    {
        transform.position = StartPosition;
        transform.eulerAngles = StartAngle;

        CurrentState = CameraState.Normal;
    }

    void LateUpdate()
    {
        if (SystemControlIns.CurrentState == GameState.GameFail)
        {
            return;
        }

        // Recorded each frame before the state branches so ChangeState can read the target's
        // latest height.
        targetinitY = Target.position.y;

        if (SystemControlIns.CurrentState == GameState.Menu)
        {
            float v = 0;
            float h = 0;

            // Desktop uses the keyboard axes; elsewhere device tilt is read, with the
            // accelerometer's y and x mapped onto yaw and pitch.
            if ((Application.platform == RuntimePlatform.WindowsEditor) ||
                (Application.platform == RuntimePlatform.WindowsPlayer) ||
                (Application.platform == RuntimePlatform.OSXEditor) ||
                (Application.platform == RuntimePlatform.OSXPlayer))
            {
                h = Input.GetAxis("Horizontal");
                v = -Input.GetAxis("Vertical");
            }
            else
            {
                h = -Input.acceleration.y;
                v = Input.acceleration.x;
            }

            Vector3 angles = this.transform.localEulerAngles;
            angles.y += (h/ 2);
            angles.x += (v/ 2);

            // Yaw stays within 170 to 190 and pitch within 0 to 28 degrees; half of each input is
            // added per frame, with no time scaling.
            if (angles.y < 170)
            {
                angles.y = 170;
            }
            else if (angles.y > 190)
            {
                angles.y = 190;
            }


            if (angles.x < 0)
            {
                angles.x = 0;
            }else if (angles.x > 28)
            {
                angles.x = 28;
            }

            this.transform.localEulerAngles = angles;
        }
        else if (SystemControlIns.CurrentState == GameState.PrepareRun && CurrentState == CameraState.Start)
        {
            CurrentState = CameraState.MoveToAim;
            CalculateParameter(1, gameObject, StartAimPos);
        }
        else if (CurrentState == CameraState.MoveToAim)
        {
            if (MoveToAim(gameObject, StartAimPos))
            {
                CurrentState = CameraState.LookAt;
            }

            // Facing toward Target is eased in while the glide runs, not only after it.
            CurrentRotation = Quaternion.LookRotation((this.Target.position - transform.position));
            transform.rotation = Quaternion.Slerp(transform.rotation, this.CurrentRotation, Time.smoothDeltaTime * Damping_LookAt);
        }
        else if (CurrentState == CameraState.LookAt)
        {
            CurrentRotation = Quaternion.LookRotation((Target.position - transform.position));
            transform.rotation = Quaternion.Slerp(transform.rotation, CurrentRotation,
                                              Time.smoothDeltaTime * Damping_LookAt);
        }
        else if (CurrentState == CameraState.Follow)
        {
            // The gap shrinks one unit per second: ChangeState at 8 units from the target with
            // Aim_Distance 5 sets distancedx 3, so distance reaches 5 after three seconds. If the
            // camera starts closer than Aim_Distance, distancedx is negative and the gap stays as
            // it was.
            if (distancedx > 0)
            {
                float step = Time.smoothDeltaTime * 1;

                if (distancedx <= step)
                {
                    distance -= distancedx;
                    distancedx = 0;
                }
                else
                {
                    distance -= step;
                    distancedx -= step;
                }

            }


            // Follow_Height approaches Aim_FollowHeight at 3 units per second without
            // overshooting.
            if (Follow_Height != Aim_FollowHeight)
            {
                if (Follow_Height > Aim_FollowHeight)
                {
                    Follow_Height -= Time.smoothDeltaTime * 3;
                    if (Follow_Height < Aim_FollowHeight)
                    {
                        Follow_Height = Aim_FollowHeight;
                    }
                }
                else
                {
                    Follow_Height += Time.smoothDeltaTime * 3;
                    if (Follow_Height > Aim_FollowHeight)
                    {
                        Follow_Height = Aim_FollowHeight;
                    }
                }
            }
            wantedRotationAngle = Target.eulerAngles.y;
            wantedHeight = Target.position.y + (Follow_Height);

            currentRotationAngle = transform.eulerAngles.y;
            currentHeight = transform.position.y;

            // LerpAngle takes the short way around, so 350 to 10 degrees turns through 0 rather
            // than back through 180.
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle,
                                                       wantedRotationAngle, Damping_FollowRotation * Time.smoothDeltaTime);

            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, Damping_FollowHeight * Time.smoothDeltaTime);


            CurrentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            Vector3 wantedPosition = Target.position;
            // The camera sits distance units behind Target along the eased yaw, with its height
            // taken from the eased value rather than wantedPosition.
            wantedPosition -= CurrentRotation * Vector3.forward * distance;

            // During the first second in Follow, x and z blend from the current spot with a rising
            // factor; after that they snap to the wanted spot each frame.
            if (changedx < 1)
            {
                changedx += Time.smoothDeltaTime * 1;
                float x = Mathf.Lerp(transform.position.x, wantedPosition.x, changedx);
                float z = Mathf.Lerp(transform.position.z, wantedPosition.z, changedx);
                followPosition.x = x; 
                followPosition.z = z;
            }
            else
            {
                followPosition.x = wantedPosition.x;
                followPosition.z = wantedPosition.z;
            }

            followPosition.y = transform.position.y;

            transform.position = new Vector3(followPosition.x, currentHeight, followPosition.z);
            transform.LookAt(Target);
        }

        if (SystemControlIns.CurrentState == GameState.Normal)
        {
            doShake();
        }
    }

    private void doShake()
    {
        if (ShakeTime > 0)
        {
            // The same offset goes onto all three axes, so each jolt runs along the diagonal.
            float offset = Random.Range(-0.1f, 0.1f);
            Vector3 p = transform.position;
            p.x += offset;
            p.y += offset;
            p.z += offset;
            transform.position = p;
            ShakeTime -= Time.smoothDeltaTime;
        }
    }

    /// <summary>
    /// Only Follow is accepted; any other state leaves the camera unchanged.
    /// </summary>
    public void ChangeState(CameraState state)
    {
        if (state == CameraState.Follow)
        {
            CurrentState = state;

            distancedx = 3;

            // Follow starts from the current gap and height above the target, so the switch has no
            // jump; both then ease toward Aim_Distance and Aim_FollowHeight.
            distance = Vector3.Distance(transform.position, this.Target.transform.position);
            Follow_Height = transform.position.y - targetinitY;

            distancedx = distance - Aim_Distance;
            
           
        }
    }

    public void DoLookAt()
    {
        // Runs a full extra LateUpdate step in the same frame, so eased values advance twice with
        // the same time step.
        LateUpdate();
    }

    private float MoveXSpeed;
    private float MoveYSpeed;
    private float MoveZSpeed;
    private void CalculateParameter(float timeSpan,GameObject go,Vector3 aimPos)
    {
        // Per-axis speed to cover the offset in timeSpan seconds: from (0, 5, 20) to StartAimPos
        // (6, 7, 24) in 1 second gives 6, 2 and 4 units per second.
        MoveXSpeed = (aimPos.x - go.transform.position.x) / timeSpan;
        MoveYSpeed = (aimPos.y - go.transform.position.y) / timeSpan;
        MoveZSpeed = (aimPos.z - go.transform.position.z) / timeSpan;
    }

    public void Shake(float time)
    {
        ShakeTime = time;
    }

    private 
    bool MoveToAim(GameObject go,Vector3 aimPos)
    {
        Vector3 pos = go.transform.position;

        // Each axis only ever increases; an axis that starts at or past its target is left where
        // it is and already counts as reached.
        if (pos.x < aimPos.x)
        {
            pos.x += Time.smoothDeltaTime * MoveXSpeed;
            if (pos.x >= aimPos.x)
            {
                pos.x = aimPos.x;
            }
            go.transform.position = pos;
        }

        if (pos.y < aimPos.y)
        {
            pos.y += Time.smoothDeltaTime * MoveYSpeed;
            if (pos.y >= aimPos.y)
            {
                pos.y = aimPos.y;
            }
            go.transform.position = pos;
        }

        if (pos.z < aimPos.z)
        {
            pos.z += Time.smoothDeltaTime * MoveZSpeed;
            if (pos.z >= aimPos.z)
            {
                pos.z = aimPos.z;
            }
            go.transform.position = pos;
        }

        if (pos.x >= aimPos.x && pos.y >= aimPos.y && pos.z >= aimPos.z)
        {

            if (event_MoveToStartAim != null)
            {
                event_MoveToStartAim();
            }

            return true;
        }

        return false;
   }
}
