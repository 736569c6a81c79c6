/*
 * Moves this object with the Player. With PositionFollow it copies the player's x and z, and with
 * RotationFollow it copies the player's rotation. With Smooth, doCameraAimPostionUpdate eases the
 * height toward an aim chosen from the player's height and whether its CharacterMotor is grounded.
 * Update does nothing outside the Beginner, Normal, PrepareRun and Waiting states. While the
 * player is airborne, that method also enables a jump effect that pushes the object back along its
 * own backward axis and returns it, and landing clears it. Restart restores the pose recorded in
 * Start.
 */
using UnityEngine;

public class AimFollowPlayer : MonoBehaviour
{
    public bool PositionFollow;
    public bool RotationFollow;
    public bool Smooth;

    public Transform Player;

    public Vector3 StartPosition = Vector3.zero;
    public Vector3 StartAngle = Vector3.zero;

    private Vector3 forwardDir;
    private int flag = 1;
    /// <summary>
    /// Set while airborne by doCameraAimPostionUpdate and read by Update on the next frame, so the
    /// back offset starts one frame after takeoff.
    /// </summary>
    private bool JumpEffect;
    private float EffectDis;
    private int JumpEffectDir = 1;
    private Vector3 Position;

    private CharacterMotor pMotor;
    private Vector3 euler = Vector3.zero;

    private float PreviousPlayerY;
    private float CameraAimY;

    private float PlayerInitY;
    // Use this for initialization
    void Start()
    {
        // Detaching keeps the followed pose in world space, unaffected by any former parent.
        transform.parent = null;

        pMotor = this.Player.GetComponent<CharacterMotor>();
        PreviousPlayerY = this.Player.position.y;
        CameraAimY = transform.position.y;
        PlayerInitY = -0.63f;
        CameraAimY = 2.5f;
        JumpEffect = false;
        EffectDis = 0;

        // A zero StartPosition counts as unset and the scene pose is captured; a value set in the
        // inspector is kept.
        if (StartPosition == Vector3.zero)
        {
            StartPosition = transform.position;
            StartAngle = transform.eulerAngles;
        }
    }

    void Update()
    {
        if (SystemControl.Instance.CurrentState != GameState.Beginner && 
            SystemControl.Instance.CurrentState != GameState.Normal && 
            SystemControl.Instance.CurrentState != GameState.PrepareRun &&
            SystemControl.Instance.CurrentState != GameState.Waiting)
        {
            return;
        }
        
        if (PositionFollow)
        {
            Position = transform.position;
            Position.x = (this.Player.position.x);

            Position.z = (this.Player.position.z);

            if (JumpEffect)
            {
                Vector3 tmp = transform.TransformDirection(Vector3.forward);
                if (tmp != forwardDir)
                {
                    EffectDis = 0;
                }

                // At 60 frames per second each step adds about 0.05, so the offset passes 1.5
                // after roughly half a second. It then shrinks back to 0 and stays there until
                // landing, and a change of facing restarts it from 0.
                EffectDis += Time.smoothDeltaTime * 3 * JumpEffectDir;

                if (EffectDis > 1.5f)
                {
                    JumpEffectDir = -JumpEffectDir;
                }
                else if (EffectDis < 0)
                {
                    EffectDis = 0;
                }

                Position = Position + transform.TransformDirection(Vector3.back) * EffectDis;
            }

            transform.position = Position;
        }

        if (RotationFollow)
        {
            transform.eulerAngles = this.Player.eulerAngles;
        }

        if (Smooth)
        {
            doCameraAimPostionUpdate();
        }
        else
        {
        }
    }

    private void doShadowPositionUpdate()
    {
        if (pMotor.grounded)
        {
            float playerY = this.Player.position.y;
            if (playerY - PlayerInitY < -1)
            {
                Position.y = -2;
                transform.position = Position;
            }
            else if (playerY - PlayerInitY > 1)
            {
                Position.y = 1.74f;
                transform.position = Position;
            }
            else
            {
                Position.y = 0.3f;
                transform.position = Position;
            }
        }
    }

    private void doCameraAimPostionUpdate()
    {
        if (pMotor.grounded)
        {
            forwardDir = Vector3.zero;

            JumpEffect = false;
            EffectDis = 0;
            JumpEffectDir = 1;

            float playerY = this.Player.position.y;
            // Tiers around -0.63: a player y of 0.5 is 1.13 above it, beyond 1, giving aim 4.64; a
            // y of -2 is 1.37 below, giving 0.885; anything between gives 2.5.
            if (playerY - PlayerInitY < -1)
            {
                CameraAimY = 0.885f;
            }
            else if (playerY - PlayerInitY > 1)
            {
                CameraAimY = 4.64f;
            }
            else
            {
                CameraAimY = 2.5f;
            }
        }
        else
        {
            JumpEffect = true;

            if (forwardDir == Vector3.zero)
            {
                forwardDir = transform.TransformDirection(Vector3.forward);
            }

            // The aim drifts 2 units per second with the player's vertical direction.
            // PreviousPlayerY is only refreshed in the air, so the first airborne frame compares
            // against the last airborne sample or the Start value.
            if (this.Player.transform.position.y > PreviousPlayerY)
            {
                CameraAimY += 2 * Time.smoothDeltaTime;
            }
            else
            {
                CameraAimY -= 2 * Time.smoothDeltaTime;
            }

            PreviousPlayerY = this.Player.transform.position.y;
        }

        Vector3 position = transform.position;
        // Height moves 20 units per second and is clamped so it stops exactly on the aim.
        if (position.y != CameraAimY)
        {
            if (position.y > CameraAimY)
            {
                position.y -= Time.smoothDeltaTime * 20;
                if (position.y <= CameraAimY)
                {
                    position.y = CameraAimY;
                }

                transform.position = position;
            }
            else
            {
                position.y += Time.smoothDeltaTime * 20;
                if (position.y >= CameraAimY)
                {
                    position.y = CameraAimY;
                }

                transform.position = position;
            }
        }
    }

    /// <summary>
    /// forwardDir and PreviousPlayerY are not reset here.
    /// </summary>
    public void Restart()
    {
        transform.position = StartPosition;
        transform.eulerAngles = StartAngle;

        JumpEffect = false;
        EffectDis = 0;
        JumpEffectDir = 1;

        CameraAimY = transform.position.y;
        PlayerInitY = -0.63f;
        CameraAimY = 2.5f;
        JumpEffect = false;
        EffectDis = 0;
    }
}
