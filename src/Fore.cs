/*
 * Slides this object down into place and scrolls a background texture sideways when the player
 * turns, but only while the game is in Normal or PrepareRun. The object starts one of its own
 * heights above its scene position and descends at 1.5 units per second. Once the camera pitches
 * to between 40 and 50 degrees, it moves at 3 instead and the camera clears to a solid colour.
 */
using UnityEngine;

public class Fore : MonoBehaviour {
	
	public Camera MainCamera;
	public PlayerControl PlayerControlIns;
	public Transform transfarscence;
	public float AimAlpha;
	public SystemControl SystemControlIns;
	float xDis;
	Vector2 offset;
	
	Vector3 OriPosition;
	
	bool UseLowSpeed;
	
	// Use this for initialization
	void Start () {
		offset = transfarscence.renderer.material.GetTextureOffset("_MainTex");
		
		OriPosition = transform.position;
		Vector3 pos = OriPosition;
		pos.y += transform.localScale.y;
		transform.position = pos;
        
		PlayerControlIns.Event_ChangeDirection += HandlePlayerControlInsEvent_ChangeDirection;
		
		UseLowSpeed = true;
	}
	
	void HandleMoveToStartAim()
    {
        ToAlpha(1.0f);
    }

    /// <summary>
    /// A new turn replaces any shift still left rather than adding to it.
    /// </summary>
    void HandlePlayerControlInsEvent_ChangeDirection (SlideDirction newDirection, Vector3 pos, bool createturn)
	{
        if(newDirection == SlideDirction.Left) {
            xDis = 0.05f;
        }else if(newDirection == SlideDirction.Right) {
            xDis = -0.05f;
		}
    }
	
	void Update() {
		if(SystemControlIns.CurrentState == GameState.Normal ||SystemControlIns.CurrentState == GameState.PrepareRun) {
			if(xDis != 0f) {
	            offset = transfarscence.renderer.material.GetTextureOffset("_MainTex");
	            // The per-frame step grows with play time: at Time.time 25 it is 0.005, so a 0.05
	            // shift takes ten frames. The last step takes only the remainder, so each turn
	            // moves the offset by exactly 0.05.
	            float hackTimeOffset = Time.time / 5000f;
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
			if (transform.position.y > OriPosition.y) {
				float speed = 0f;
				if (UseLowSpeed) {
					speed = 1.5f;
				}else {
					speed = 3.0f;
				}
				Vector3 pos = transform.position;
				pos.y -= Time.smoothDeltaTime * speed;
				if (pos.y <= OriPosition.y) {
					pos.y = OriPosition.y;
				}
				transform.position = pos;
			}
		}
		
		if (MainCamera.transform.eulerAngles.x >= 40) {
			if (MainCamera.transform.eulerAngles.x <= 50) {
				// Nothing here sets UseLowSpeed back to true, so the faster speed stays.
				UseLowSpeed = false;
				MainCamera.clearFlags = CameraClearFlags.SolidColor;
			}
		}
	}
	
	public void ToAlpha(float alpha)
    {
        AimAlpha = alpha;
    }


}
