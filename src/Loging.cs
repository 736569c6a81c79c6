/*
 * Plays an intro logo sequence and then reveals the main and foreground cameras. Start records
 * each Go_Steps object's placed transform as its target and moves the objects off screen.
 * LateUpdate then runs TaskIndex as a state machine. Pieces slide in from the sides, pieces 3 to 5
 * fly up from below while growing, and piece 6 fades in while shrinking. A 1.5 s wait follows.
 * Releasing a touch, or a mouse click once the first two pieces are in, skips straight to the end.
 */
using UnityEngine;

public class Loging : MonoBehaviour {
    /// <summary>
    /// TaskIndex value for the final wait, kept clear of the animation steps 0 to 11.
    /// </summary>
    private const int FinishLogin = 1000;
    public bool PreloadGameScence;
    public GameObject GO_Logoing;
    public GameObject GO_MainCamera;
    public GameObject GO_ForeCamera;
    public Camera MainCamera;
    public GameObject[] Go_Steps;
    /// <summary>
    /// Targets for each Go_Steps entry, captured before InitGameObjectStartState moves them.
    /// </summary>
    InfoRecord[] AimInfos;
    /// <summary>
    /// World points on the screen's top edge, 10 units in front of MainCamera, used to park pieces
    /// just past the left and right edges.
    /// </summary>
    Vector3 WorldLeftTop;
    Vector3 WorldRightTop;
    int TaskIndex;
    float MoveXSpeed;
    float MoveYSpeed;
    float ZoomSpeed;
    float CurrentZoom;
    float RotateSpeed;
    /// <summary>
    /// Final alpha of piece 6, read before it is faded to zero.
    /// </summary>
    float AimAlpla;
    float AlphaSpeed;
    int CurrentGoIndex;
    float RestTime;
    float LoadingTime;
    /// <summary>
    /// Seconds DoTaskLast waits before the cameras are enabled.
    /// </summary>
    float time = 1.5f;

    public AudioClip Audio_MainMenu;

	// Use this for initialization
	void Start () {
        // The music plays at half volume from a new GameObject that this class does not destroy.
        GameObject go = new GameObject();
        go.AddComponent(typeof(AudioSource));
        AudioSource aud = go.GetComponent<AudioSource>();
        aud.volume = 0.5f;
        aud.clip = Audio_MainMenu;
        aud.Play();
        // This must run before InitGameObjectStartState, or the targets would be the off-screen
        // start positions.
        AimInfos = new InfoRecord[Go_Steps.Length];
        for ( int index = 0; index < Go_Steps.Length; index ++ ) {
            GameObject go1 = Go_Steps[index];

            InfoRecord Info = new InfoRecord();
            Info.Position = go1.transform.position;
            Info.EulerAngers = go1.transform.eulerAngles;
            Info.Scale = go1.transform.localScale;
            AimInfos[index] = Info;
        }

        WorldLeftTop = MainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 10));
        WorldRightTop = MainCamera.ScreenToWorldPoint(new Vector3(Screen.width ,Screen.height, 10));

        InitGameObjectStartState();
	}

    void InitGameObjectStartState()
    {
        // Needs at least seven Go_Steps. Pieces 0 and 2 start past the right edge and piece 1 past
        // the left. Pieces 3 to 5 start past the left edge and 2 units lower, because MoveToAim
        // only moves right and up.
        SetPositionRight(Go_Steps[0], 0.01f, 0);
        SetPositionLeft(Go_Steps[1], -0.01f, 0);
        SetPositionRight(Go_Steps[2], 0.01f, 0);
        SetPositionLeft(Go_Steps[3], -0.01f, -2f);
        SetPositionLeft(Go_Steps[4], -0.01f, -2f);
        SetPositionLeft(Go_Steps[5], -0.01f, -2f);

        AimAlpla = Go_Steps[6].renderer.material.GetColor("_TintColor").a;
        SetStepGameObjectColor(Go_Steps[6], 0f);

        TaskIndex = 0;

    }

    void SetStepGameObjectColor( GameObject go, float alphaValue )
    {
        Color color = go.renderer.material.GetColor("_TintColor");
        color.a = alphaValue;
        go.renderer.material.SetColor("_TintColor", color);
    }

    void SetPositionLeft( GameObject go, float offsetx, float offsety )
    {
        Vector3 position = go.transform.position;
        Vector3 scale = go.transform.localScale;
        // Treats localScale.x as the object's width, so the piece sits half a width beyond the
        // edge, shifted by offsetx.
        go.transform.position = new Vector3(WorldLeftTop.x - scale.x / 2 + offsetx, position.y + offsety, position.z);
    }

    void SetPositionRight( GameObject go, float offsetx, float offsety )
    {
        Vector3 position = go.transform.position;
        Vector3 scale = go.transform.localScale;
        go.transform.position = new Vector3(WorldRightTop.x + scale.x / 2 + offsetx, position.y + offsety, position.z);
    }
	
	// Update is called once per frame
	void LateUpdate () {
        // During a rest, input is ignored as well as animation.
        if ( RestTime > 0 ) {
            RestTime -= Time.smoothDeltaTime;
            return;
        }

        // A mouse release only skips once TaskIndex reaches 2, that is, after pieces 0 and 1 have
        // arrived.
        if (Input.GetMouseButtonUp(0) && TaskIndex >= 2 ) {
            ScenceChange.GlobleScenceIndex = 1;
            Object.Destroy(GO_Logoing);
            GO_MainCamera.active = true;
            GO_ForeCamera.active = true;
            return;
        }

        // A touch ending skips at any stage. While a finger is down, the sequence pauses because
        // of the return.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                ScenceChange.GlobleScenceIndex = 1;
                Object.Destroy(GO_Logoing);
                GO_MainCamera.active = true;
                GO_ForeCamera.active = true;
            }
            return;
        }

        // Even states set up speeds and hand over to the next odd state on the following frame.
        // Odd states animate every frame, then advance and rest for 0.1 s. The order is pieces 0
        // and 1, then 2, then 5, 4 and 3, then 6.
        switch ( TaskIndex ) {
            case 0:
                MoveXSpeed = 10f;
                TaskIndex = 1;
                break;
            case 1:
                DoTask1();
                break;
            case 2:
                MoveXSpeed = 10f;
                TaskIndex = 3;
                break;
            case 3:
                DoTask2();
                break;
            case 4:
                CurrentGoIndex = 5;
                CalculateParameter(0.2f, Go_Steps[CurrentGoIndex], AimInfos[CurrentGoIndex]);
                TaskIndex = 5;
                break;
            case 5:
                DoTask3Go();
                break;
            case 6:
                CurrentGoIndex = 4;
                CalculateParameter(0.2f, Go_Steps[CurrentGoIndex], AimInfos[CurrentGoIndex]);
                TaskIndex = 7;
                break;
            case 7:
                DoTask3Go();
                break;
            case 8:
                CurrentGoIndex = 3;
                CalculateParameter(0.2f, Go_Steps[CurrentGoIndex], AimInfos[CurrentGoIndex]);
                TaskIndex = 9;
                break;
            case 9:
                DoTask3Go();
                break;
            case 10:
                // AlphaSpeed and ZoomSpeed are applied per frame rather than per second, so the
                // fade takes about 20 frames. With a zoom of 1.8, ZoomSpeed is (1 - 1.8) / 20 =
                // -0.04.
                float frames = 20f;

                CurrentZoom = 1.8f;
                Color color = Go_Steps[6].renderer.material.GetColor("_TintColor");
                AlphaSpeed = (AimAlpla - color.a) / frames;
                ZoomSpeed = (1 - CurrentZoom) / frames;

                TaskIndex = 11;
                break;
            case 11:
                DoTask6();
                break;
            case FinishLogin:
                DoTaskLast();
                break;
            default:
                break;
        }
	}

    /// <summary>
    /// Speeds are chosen so the move takes timeSpan seconds. For a target 3 units right and a
    /// timeSpan of 0.2, MoveXSpeed is 15. The zoom starts at 0.1, so ZoomSpeed is 0.9 / 0.2 = 4.5
    /// per second.
    /// </summary>
    void CalculateParameter( float timeSpan, GameObject go, InfoRecord aimInfo )
    {
        CurrentZoom = 0.1f;

        MoveXSpeed = (aimInfo.Position.x - go.transform.position.x) / timeSpan;
        MoveYSpeed = (aimInfo.Position.y - go.transform.position.y) / timeSpan;
        ZoomSpeed = (1 - CurrentZoom) / timeSpan;
    }

    #region Task 1
    void DoTask1()
    {
        // Piece 0 moves left and piece 1 moves right with a shared speed. The state only advances
        // when both report arrival.
        bool haveFin1 = false, haveFin2 = false;

        Transform trans = Go_Steps[0].transform;
        Vector3 position = trans.position;
        InfoRecord aimInfo = AimInfos[0];
        if (position.x > aimInfo.Position.x) {
            position.x -= Time.smoothDeltaTime * MoveXSpeed;
            // Clamping to the target makes the exact equality test below reliable.
            if (position.x <= aimInfo.Position.x) {
                position.x = aimInfo.Position.x;
            }
            trans.position = position;
        }
        if (position.x == aimInfo.Position.x) {
            haveFin1 = true;
        }

        trans = Go_Steps[1].transform;
        position = trans.position;
        aimInfo = AimInfos[1];
        if (position.x < aimInfo.Position.x) {
            position.x += Time.smoothDeltaTime * MoveXSpeed;
            if (position.x >= aimInfo.Position.x) {
                position.x = aimInfo.Position.x;
            }
            trans.position = position;
        }
        if (position.x == aimInfo.Position.x) {
            haveFin2 = true;
        }

        // The speed grows by 25 units/s every second, so the slide accelerates.
        MoveXSpeed += Time.smoothDeltaTime * 25f;

        if (haveFin1 && haveFin2) {
            TaskIndex++;
            DoRest(0.1f);
        }
    }
    #endregion

    #region Task 2
    void DoTask2()
    {
        Transform trans = Go_Steps[2].transform;
        Vector3 position = trans.position;
        InfoRecord aimInfo = AimInfos[2];
        if (position.x > aimInfo.Position.x) {
            position.x -= Time.smoothDeltaTime * MoveXSpeed;
            if (position.x <= aimInfo.Position.x) {
                position.x = aimInfo.Position.x;
            }
            trans.position = position;
        }
        // Piece 2 accelerates a little faster, at 30 units/s every second.
        MoveXSpeed += Time.smoothDeltaTime * 30f;

        if (position.x == aimInfo.Position.x) {
            TaskIndex++;
            DoRest(0.1f);
        }
    }
    #endregion

    #region Task 3
    void DoTask3Go()
    {
        if ( MoveToAim(Go_Steps[CurrentGoIndex], AimInfos[CurrentGoIndex]) ) {
            TaskIndex++;
            DoRest(0.1f);
        }
    }
    #endregion

    #region Task 6
    void DoTask6()
    {
        int index = 6;
        GameObject go = Go_Steps[index];
        Color color = go.renderer.material.GetColor("_TintColor");
        // Each frame adds one AlphaSpeed step until the recorded alpha is reached.
        if (color.a < AimAlpla) {
            color.a += AlphaSpeed;
            if (color.a >= AimAlpla) {
                color.a = AimAlpla;
            }
            go.renderer.material.SetColor("_TintColor", color);
        }

        // Shrinks from 1.8 down to 1 times the recorded scale on x and y only; z keeps its
        // recorded value.
        if (CurrentZoom > 1f) {
            CurrentZoom += ZoomSpeed;
            if (CurrentZoom <= 1f) {
                CurrentZoom = 1f;
            }
            Vector3 aimLocastScale = AimInfos[index].Scale;
            aimLocastScale.x = CurrentZoom * aimLocastScale.x;
            aimLocastScale.y = CurrentZoom * aimLocastScale.y;
            go.transform.localScale = aimLocastScale;
        }

        if (color.a >= AimAlpla && CurrentZoom <= 1f) {
            TaskIndex = FinishLogin;
            LoadingTime = 3.0f;
            // Moves to the final wait and raises background loading priority.
            Application.backgroundLoadingPriority = ThreadPriority.High;
        }
    }
    #endregion


    /// <summary>
    /// Only moves in positive x and y, so each piece must start left of and below its target. Scale
    /// grows uniformly from CurrentZoom times the target scale. Returns true once both axes and the
    /// zoom have reached their targets.
    /// </summary>
    bool MoveToAim( GameObject go, InfoRecord aimInfo )
    {
        Vector3 AimPosition = aimInfo.Position;
        Vector3 position = go.transform.position;
        if (position.x < AimPosition.x) {
            position.x += Time.smoothDeltaTime * MoveXSpeed;
            if (position.x >= AimPosition.x) {
                position.x = AimPosition.x;
            }
            go.transform.position = position;
        }

        if (position.y < AimPosition.y) {
            position.y += Time.smoothDeltaTime * MoveYSpeed;
            if (position.y >= AimPosition.y) {
                position.y = AimPosition.y;
            }
            go.transform.position = position;
        }

        if (CurrentZoom < 1f) {
            CurrentZoom += Time.smoothDeltaTime * ZoomSpeed;
            if (CurrentZoom >= 1f) {
                CurrentZoom = 1f;
            }
            Vector3 scale = aimInfo.Scale;
            scale *= CurrentZoom;
            go.transform.localScale = scale;
        }

        if (position.x >= AimPosition.x && position.y >= AimPosition.y && CurrentZoom >= 1f) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets the pause that the top of LateUpdate counts down.
    /// </summary>
    void DoRest( float time )
    {
        RestTime = time;
    }

    void DoTaskLast()
    {
        // Uses Time.deltaTime, unlike the animation steps. The skip paths also set
        // ScenceChange.GlobleScenceIndex, but this path does not.
        time -= Time.deltaTime;
        if (time < 0.0f) {
            Object.Destroy(GO_Logoing);
            GO_MainCamera.active = true;
            GO_ForeCamera.active = true;
        }    
    }
}
