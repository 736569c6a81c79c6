/*
 * Feeds the Gesture singleton from the first touch and the left mouse button, but only in the
 * Beginner and Normal game states. In Beginner it also compares each swipe with the expected one.
 * If no input arrives for 0.4 s, both stored points are zeroed so GetLeftRightResult reports None.
 */
using UnityEngine;

public class GestureTriger : MonoBehaviour {

    public Gesture IManager;

    bool isPressed;

    float touchInterval;

    const float ClearGestureTimeInterval = 0.4f;
    private float ClearGestureTime =ClearGestureTimeInterval;

    // Use this for initialization
    void Start()
    {
        IManager = Gesture.GetInstance();
    }

    // Update is called once per frame
    void Update()
    {
        SystemControl sc = SystemControl.Instance;

        if (sc == null)
            return;
        if (sc.CurrentState == GameState.Beginner)
        {
            DoGesture();
            BeginnerUpdate();
        }
        if (sc.CurrentState == GameState.Normal)
        {
            DoGesture();
        }
    }
    void DoGesture()
    {
        if (Input.touchCount > 0)
        {
            // Any touch this frame restarts the 0.4 s window.
            ClearGestureTime = ClearGestureTimeInterval;
            Touch touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                case TouchPhase.Began: 
                    IManager.TouchBegan(touch.position);
                    break;
                case TouchPhase.Moved:
                    IManager.TouchMoved(touch.position);
                    break;
                case TouchPhase.Ended:
                    IManager.TouchEnded(touch.position);
                    break;
                case TouchPhase.Canceled:
                    IManager.TouchEnded(touch.position);
                    break;
                default:
                    break; 
                
            }
        }

        // Mouse input is handled after touch in the same frame, so both can reach the recogniser
        // in one Update.
        if (Input.GetMouseButtonDown(0))
        {
            ClearGestureTime = ClearGestureTimeInterval;
            IManager.TouchBegan(Input.mousePosition);
            isPressed = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            ClearGestureTime = ClearGestureTimeInterval;
            IManager.TouchEnded(Input.mousePosition);
            isPressed = false;
            
        }
        else if (isPressed)
        {
            ClearGestureTime = ClearGestureTimeInterval;
            IManager.TouchMoved(Input.mousePosition);
        }

        
        ClearGestureTime = ClearGestureTime - Time.deltaTime;//给0.4秒的时间去 看 是否是横向的滑动
        // Once below zero, the timer stays there, and the points are cleared every frame until new
        // input restarts it.
        if (ClearGestureTime < 0)
        {
            IManager.LastSwipePoint = Vector2.zero;
            IManager.TouchEndPoint = Vector2.zero;
        }
    }

    void BeginnerUpdate()
    {

        if (IManager.GetRestult() == SystemControl.Instance.GetBeginnerSlide())
        {
            SystemControl.Instance.SetPlayerDir(SystemControl.Instance.GetBeginnerSlide());
            SystemControl.Instance.TodoGood();
        }
    }
}
