/*
 * Drives a tutorial overlay, and hides it at Start unless DataManager reports a beginner. Callers
 * pull road pieces and turns in order through two step counters. The Play methods start a hint
 * animation and remember it in currentAnim. Update then either hides the phone object once its
 * shake ends, or keeps replaying the gesture while the game is in the Beginner state.
 */
using UnityEngine;
using System.Collections.Generic;

public class Beginner : MonoBehaviour {

    public GameObject MobileObj;
    public GameObject GestureObj;
    public List<GestureDirection> GestureDirections;
    public List<GameObject> BeginnerRoads;
    public List<RoadTurn> TurnList;

    /// <summary>
    /// Index of the next entry GetCurrentStraight hands out; ResetCurrentStep sets it and
    /// CurrentTurnStep back to 0.
    /// </summary>
    public int CurrentRoadStep;
    public int CurrentTurnStep;

    AnimationState currentAnim;
    float waitingTime;
    /// <summary>
    /// Seconds between replays of a gesture hint, counted from when it was last played.
    /// </summary>
    float waitingTimeConst = 1.5f;

    public void ResetCurrentStep()
    {
        CurrentRoadStep = 0;
        CurrentTurnStep = 0;
    }

	void Start () {
        DataManager man = DataManager.GetInstance();
        if ( man.IsBeginner() ) {
        }
        else {
            base.gameObject.SetActiveRecursively(false);
        }
	}

    public GameObject GetCurrentStraight()
    {
        // Once every road has been handed out, this returns null and the counter stays put.
        if (CurrentRoadStep < BeginnerRoads.Count) {
            GameObject ret = BeginnerRoads[CurrentRoadStep];
            CurrentRoadStep++;
            return ret;
        }
        return null;
    }

    public RoadTurn GetCurrentRoadTurn()
    {
        // Callers must stop before TurnList runs out, since the List indexer throws past the end.
        RoadTurn ret = TurnList[CurrentTurnStep];
        CurrentTurnStep++;
        return ret;
    }

    public void PlayRightAnim()
    {
        GestureObj.animation.Play("right");
        currentAnim = GestureObj.animation["right"];
        waitingTime = waitingTimeConst;
    }

    public void PlayLeftAnim()
    {
        GestureObj.animation.Play("left");
        currentAnim = GestureObj.animation["left"];
        waitingTime = waitingTimeConst;
    }

    public void PlayUpAnim()
    {
        GestureObj.animation.Play("up");
        currentAnim = GestureObj.animation["up"];
        waitingTime = waitingTimeConst;
    }

    public void PlayDownAnim()
    {
        GestureObj.animation.Play("down");
        currentAnim = GestureObj.animation["down"];
        waitingTime = waitingTimeConst;
    }

    public void PlayMobileShake()
    {
        MobileObj.SetActiveRecursively(true);
        Vector3 mobilePos = MobileObj.transform.localPosition;
        // Only x is zeroed, so the phone lines up with its parent's origin horizontally and keeps
        // its y and z.
        mobilePos.x = 0;
        MobileObj.transform.localPosition = mobilePos;
        MobileObj.animation.Play("mobile");
        // waitingTime is left alone because the mobile branch in Update never reads it.
        currentAnim = MobileObj.animation["mobile"];
    }

	// Update is called once per frame
	void Update () {
        if (currentAnim != null) {
            // The phone shake plays once and its object is hidden when it stops.
            if (currentAnim.name == "mobile") {
                if (!MobileObj.animation.isPlaying) {
                    MobileObj.SetActiveRecursively(false);
                }
            }
            else {
                if (SystemControl.Instance.CurrentState == GameState.Beginner) {
                    // The countdown also runs while the clip plays. A 1 s clip therefore replays
                    // every 1.5 s, and a 2 s clip replays as soon as it ends.
                    waitingTime -= Time.smoothDeltaTime;
                    if (!GestureObj.animation.isPlaying && waitingTime <= 0) {
                        GestureObj.animation.Play(currentAnim.name);
                        waitingTime = waitingTimeConst;
                    }
                }
            }
        }
	}
}
