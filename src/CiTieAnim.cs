using UnityEngine;

/// <summary>
/// The magnet pickup effect: grows in from nothing to its own size, then hides itself.
/// </summary>
public class CiTieAnim : MonoBehaviour {
	public float ZoomTime = 0.5f;
	
	Vector3 fullScale;
	float zoomTimer;
	bool zooming = false;
	
	public void InitZoom() {
		// A restart in the middle of a zoom keeps the full size taken at the first start.
		if (!zooming) {
			fullScale = transform.localScale;
		}
		zooming = true;
		zoomTimer = 0;
		transform.localScale = Vector3.zero;
	}
	
	void Update () {
		if (!zooming)
			return;
		
		zoomTimer += Time.deltaTime;
		float t = Mathf.Clamp01(zoomTimer / ZoomTime);
		transform.localScale = fullScale * t;
		if (t >= 1f) {
			zooming = false;
			gameObject.SetActiveRecursively(false);
		}
	}
}
