using UnityEngine;

public class FarScence : MonoBehaviour {

	public PlayerControl PlayerControlIns;
	public float AimY;
	public float AimZ;
	public Transform transfarscence;
	
	bool enableMove;
	float xDis;
	Vector2 offset;
	
	float TaskIndex0Y = 2.6f;
	float TaskIndex1Y = 2.2f;
	
	int TaskIndex;

	// Use this for initialization
	void Start () {
		// A Left turn queues 0.1 of texture scroll and a Right turn queues -0.1. The scroll is
		// drained in Update.
		offset = transfarscence.renderer.material.GetTextureOffset("_MainTex");
		PlayerControlIns.Event_ChangeDirection += HandlePlayerControlInsEvent_ChangeDirection;
		TaskIndex = 0;
	}

	void HandlePlayerControlInsEvent_ChangeDirection (SlideDirction newDirection, Vector3 pos, bool createturn)
	{
		if(newDirection == SlideDirction.Left) {
            xDis = 0.1f;
        }else if(newDirection == SlideDirction.Right) {
            xDis = -0.1f;
		}
	}

	// Update is called once per frame
	void Update () {
		// Each frame moves the texture offset by Time.time/2500 and takes the same amount from
		// xDis, the last step only what is left. At Time.time 25 that is 0.01 per frame, so a
		// turn finishes in about 10 frames; later in a run it finishes in fewer.
		if(xDis != 0f) {
            offset = transfarscence.renderer.material.GetTextureOffset("_MainTex");
            float hackTimeOffset = Time.time / 2500f;
            if(xDis > 0) {
                xDis -= hackTimeOffset;
                if(xDis < 0f) {
                    hackTimeOffset += xDis;
                    xDis = 0f;
                }
                offset.x -= hackTimeOffset;
            }else {
                xDis += hackTimeOffset;
                if(xDis > 0f) {
                    hackTimeOffset -= xDis;
                    xDis = 0f;
                }
                offset.x += hackTimeOffset;
            }
            transfarscence.renderer.material.SetTextureOffset("_MainTex",offset);
	    }
	
		// The backdrop only rises toward AimY at 1 unit per second and is never moved back down.
		// Depth works the same way toward AimZ at 0.6 per second.
		if (transfarscence.localPosition.y < AimY) {
			Vector3 tempPos = transfarscence.localPosition;
			tempPos.y += Time.smoothDeltaTime * 1f;
			if (tempPos.y > AimY) {
				tempPos.y = AimY;
			}
			transfarscence.localPosition = tempPos;
		}
		
		if (transfarscence.localPosition.z < AimZ) {
			Vector3 tempPos = transfarscence.localPosition;
			tempPos.z += Time.smoothDeltaTime * 0.6f;
			if (tempPos.z > AimZ) {
				tempPos.z = AimZ;
			}
			transfarscence.localPosition = tempPos;
		}
	}
	
	public void DoMove(int dir){
		enableMove = true;
	}
}
