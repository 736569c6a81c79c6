/*
 * Makes a chaser follow the player. Each frame it walks forward along its own facing through a
 * CharacterMotor, copies the player's jump flag, and switches the Model between run and jump
 * clips. If it falls more than 6 units behind, Recatch puts it 4 units behind the player and hides
 * the model. After a short delay the model grows back from scale 1 to 1.2. A turn point sent by
 * the player's direction-change event is kept until the chaser comes within 0.2 of it, and only
 * then does the chaser take the player's heading, so it turns where the player turned. Start
 * caches the motor and subscribes, so it must run before Update.
 */
using UnityEngine;

public class CatcherControl : MonoBehaviour
{
    public PlayerControl PlayerControl;
    private float hSpeed;
    private bool bJump;
    public GameObject Model;
    private float vSpeed = 1;
    /// <summary>
    /// Vector3.zero means no turn is pending; any other value is a point where the chaser still has
    /// to turn.
    /// </summary>
    private Vector3 PreviousChangeDirPos = Vector3.zero;
    public SystemControl SystemControl;
    CharacterMotor pMotor;
    private AnimationState CurrentAnim;
    private CharacterController pCollierCtrl;
    // Use this for initialization
    void Start()
    {
        pMotor = GetComponent<CharacterMotor>();
        Model.animation["run"].speed = 2f;
        CurrentAnim = Model.animation["run"];
        Model.animation.Play("run");
        Model.animation["jump"].speed = 1.6f;
        Model.animation["tang"].speed = 1;
        // This subscription is the only way PreviousChangeDirPos gets a non-zero value.
        PlayerControl.Event_ChangeDirection += PlayerDirectionChange;
    }

    void PlayerDirectionChange(SlideDirction newDir, Vector3 prePos,bool createTurn)
    {
        PreviousChangeDirPos = prePos;
    }

    /// <summary>
    /// Grow-in state. With both at 1, a fresh chaser waits one second and then grows from scale 1
    /// to 1.2.
    /// </summary>
    float initScale = 1;
    float initTimeRemain = 1;
    // Update is called once per frame
    void Update()
    {        
        hSpeed = 0;
        vSpeed = 1;

        bJump = PlayerControl.bJump;

        // Over 6 units behind, the chaser stops walking after the player and is placed behind it
        // again.
        if (Vector3.Distance(transform.position, PlayerControl.gameObject.transform.position) > 6)
        {
            Recatch(0.3f);
        }
        else
        {
            if (PreviousChangeDirPos != Vector3.zero)
            {
                // The chaser takes the new heading only on reaching the stored turn point, then
                // clears it so the close-follow branch can run again.
                if(Vector3.Distance(PreviousChangeDirPos, transform.position) < 0.2f)
                {
                    transform.eulerAngles = PlayerControl.transform.eulerAngles;
                    PreviousChangeDirPos = Vector3.zero;
                }
            }
            else
            {
                // When no turn is pending and the chaser is within 2.5, it is pinned 0.3 units
                // behind the player with the same rotation.
                if (Vector3.Distance(transform.position, PlayerControl.transform.position) < 2.5)
                {
                    //还原角度
                    Vector3 v = PlayerControl.gameObject.transform.position;
                    Vector3 back = PlayerControl.gameObject.transform.TransformDirection(Vector3.back);
                    v = v + 0.3f * back;
                    transform.position = v;
                    transform.eulerAngles = PlayerControl.gameObject.transform.eulerAngles;
                }
            }
        }
        
        // The motor always moves along the chaser's current facing, so steering comes only from
        // the rotation copies above.
        pMotor.inputMoveDirection = transform.rotation * Vector3.forward;
        pMotor.inputJump = bJump;

        if (bJump && !Model.animation.IsPlaying("jump"))
        {
            Model.animation.Play("jump");
        }

        // Once a clip such as jump has finished and the motor is grounded, run restarts, since
        // nothing else queues it.
        if (!Model.animation.isPlaying && pMotor.grounded)
        {
            Model.animation.Play("run");
        }

        if (initTimeRemain > 0)
        {
            initTimeRemain -= Time.deltaTime;
        }
        else
        {
            // After the delay, the scale rises by 3 per smoothed second and is clamped at 1.2.
            // From 1 it takes about 0.2 / 3 ≈ 0.07 s to reach full size.
            if (initScale < 1.2f)
            {
                Model.SetActiveRecursively(true);
                initScale += 3f * Time.smoothDeltaTime;

                if (initScale > 1.2f)
                {
                    initScale = 1.2f;
                }
                
                Model.transform.localScale = new Vector3(initScale, initScale, initScale);
            }
        }
    }

    /// <summary>
    /// Puts the chaser 4 units behind the player facing the same way. It hides the model, resets
    /// the grow-in so it reappears after `time` seconds, and drops any pending turn point.
    /// </summary>
    void Recatch(float time)
    {
        Vector3 v = PlayerControl.gameObject.transform.position;
        Vector3 back = PlayerControl.gameObject.transform.TransformDirection(Vector3.back);
        v = v + 4f * back;
        transform.position = v;
        transform.eulerAngles = PlayerControl.gameObject.transform.eulerAngles;

        initScale = 1;
        initTimeRemain = time;
        Model.SetActiveRecursively(false);

        PreviousChangeDirPos = Vector3.zero;
    }
}
