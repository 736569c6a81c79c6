/*
 * A singleton that turns screen points into a swipe direction. TouchBegan records the origin and
 * arms it. TouchMoved classifies the drag from that origin once it passes 15 units. GetRestult
 * hands back the direction once and disarms until the next TouchBegan. GetLeftRightResult compares
 * only the x of the origin and the last moved point.
 */
using UnityEngine;

public class Gesture
{

    public static Gesture Instance;
    private bool start;
    private int MinDis = 15;
    public Vector2 LastSwipePoint;
    public Vector2 TouchEndPoint;

    private SlideDirction Result;

    public static Gesture GetInstance()
    {
        lock (typeof(Gesture))
        {
            if (Instance == null)
            {
                Instance = new Gesture();
            }
            return Instance;
        }
    }

    public void Clean()
    {
        Result = SlideDirction.None;
    }

    /// <summary>
    /// Reading a result clears it and sets start false, so further moves are ignored until a new
    /// TouchBegan.
    /// </summary>
    public SlideDirction GetRestult()
    {
        if (Result != SlideDirction.None)
        {
            SlideDirction result = Result;
            Result = SlideDirction.None;
            start = false;
            return result;
        }
        return SlideDirction.None;

    }

    public void TouchBegan(Vector2 touchPoint)
    {
        start = true;
        Result = SlideDirction.None;
        LastSwipePoint = touchPoint;
    }

    public void TouchMoved(Vector2 touchPoint)
    {
        if (start)
        {
            TouchEndPoint = touchPoint;
            Vector2 v1 = LastSwipePoint;
            Vector2 v2 = touchPoint;
            float distance = Vector2.Distance(v1, v2);  // 两点距离
            // The origin is not moved, so each move past 15 units overwrites Result with the
            // direction measured from the start of the touch.
            if (distance > MinDis)
            {
                Vector2 v = v1 - v2;
                v.Normalize();
                // v points from the current point back to the origin, and this angle maps it to
                // the drag direction. A rightward drag gives v = (-1, 0), Atan2 = -90, angle 180,
                // which is Right. An upward drag gives -90 + 360 = 270, which is Up.
                float angle = 90 - Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg; // 标准角度    
                if (angle < 0) angle += 360;

                // Borders go to the first matching test: exactly 45 is Down and exactly 315 is Up.
                if (angle >= 45 && angle <= 135)
                {
                    Result = SlideDirction.Down;
                }
                else if (angle >= 225 && angle <= 315)
                {
                    Result = SlideDirction.Up;
                }
                else if (angle <= 45 || angle >= 315)
                {
                    Result = SlideDirction.Left;
                }
                else
                {
                    Result = SlideDirction.Right;

                }


            }
        }
    }

    public SlideDirction GetLeftRightResult()
    {
        Vector2 p1 = LastSwipePoint;
        Vector2 p2 = TouchEndPoint;

        // Equal x, including both points zero after GestureTriger clears them, gives None.
        if (p2.x > p1.x)
            return SlideDirction.Right;
        else if (p2.x < p1.x)
            return SlideDirction.Left;
        return SlideDirction.None;
    }


    /// <summary>
    /// Only disarms; a direction already found stays until GetRestult reads it.
    /// </summary>
    public void TouchEnded(Vector2 touchPoint)
    {
        start = false;

    }

}
