/*
 * Pins this object to a screen corner or the top middle every frame, so it keeps to the screen
 * edges at any resolution. Update turns CurrentAnchor and the offsets into a target screen point.
 * DoMove converts that point to a world position at the object's current depth, then moves the
 * object inward by half its scaled size so that an edge, not its centre, meets the screen edge.
 */
using UnityEngine;

public class Anchor : MonoBehaviour {
	
	public Camera MainCamera;
	public float OffSetScreenX;
	public float OffSetScreenY;
	public AnchorState CurrentAnchor;
	
	AnchorState PreviousAnchor;
	Transform trans;

	public bool top;
	public GameObject topGameObject;

	public float ParentScale =1;

	// Use this for initialization
	void Start () {
		PreviousAnchor = AnchorState.None;
		trans = transform;
	}
	
	// Update is called once per frame
	void Update () {
		PreviousAnchor = CurrentAnchor;
		if (CurrentAnchor == AnchorState.LeftTop) {
			// Screen y grows upward, so the top edge is Screen.height; with a height of 480 and
			// OffSetScreenY -20 the target y is 460.
			DoMove(MainCamera,trans,OffSetScreenX,Screen.height + OffSetScreenY,ParentScale);
		}else if (CurrentAnchor == AnchorState.RightTop) {
			DoMove(MainCamera,trans,Screen.width + OffSetScreenX,Screen.height + OffSetScreenY,ParentScale);
		}else if (CurrentAnchor == AnchorState.LeftBottom) {
			DoMove(MainCamera,trans,OffSetScreenX,OffSetScreenY,ParentScale);
		}else if (CurrentAnchor == AnchorState.RightBottom) {
			DoMove(MainCamera,trans,Screen.width + OffSetScreenX,OffSetScreenY,ParentScale);
		}else if (CurrentAnchor == AnchorState.MiddleTop){
			DoMove(MainCamera,trans,Screen.width / 2 + OffSetScreenX,Screen.height + OffSetScreenY,ParentScale);
		}
	}

	/// <summary>
	/// Going to screen space and back keeps the object's current depth from the camera; only x and
	/// y are replaced.
	/// </summary>
	public void DoMove(Camera mainCamera,Transform trans,float newScreenX,float newScreenY,float parentScale) {
		Vector3 pos = mainCamera.WorldToScreenPoint(trans.position);
		pos.x = newScreenX;
		pos.y = newScreenY;
		pos = mainCamera.ScreenToWorldPoint(pos);
		if (CurrentAnchor == AnchorState.LeftTop || CurrentAnchor == AnchorState.LeftBottom) {
			pos.x += trans.localScale.x / 2f * parentScale;
		}else if (CurrentAnchor == AnchorState.RightTop || CurrentAnchor == AnchorState.RightBottom) {
			pos.x -= trans.localScale.x / 2f * parentScale;
		}else if (CurrentAnchor == AnchorState.MiddleTop) {
			pos.x -= trans.localScale.x / 2f * parentScale;
		}
		if (CurrentAnchor == AnchorState.LeftTop || CurrentAnchor == AnchorState.RightTop || CurrentAnchor == AnchorState.MiddleTop) {
			pos.y -= trans.localScale.y / 2f * parentScale;
		}else if (CurrentAnchor == AnchorState.RightBottom || CurrentAnchor == AnchorState.LeftBottom) {
			pos.y += trans.localScale.y / 2f * parentScale;
		}
		// When top is set, the vertical anchoring is dropped and y follows topGameObject in world
		// space.
		if (top) {
			pos.y = topGameObject.transform.position.y;
		}
		trans.position = pos;
	}

	public void ReMove() {
		PreviousAnchor = AnchorState.None;
	}
}
