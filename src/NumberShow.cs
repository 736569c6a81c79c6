using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws a number as digit objects under this object, left to right from DefaultStartPosition,
/// and can swell them briefly to draw the eye.
/// </summary>
public class NumberShow : MonoBehaviour {
	/// <summary>
	/// One prefab per digit, 0 to 9 in order.
	/// </summary>
	public GameObject[] Numbers;
	public Vector3 DefaultStartPosition;
	public float NumberInterval = 0.5f;
	public float NumberSize = 1f;
	
	public float ZoomTime = 0.5f;
	public float ZoomAmount = 0.5f;
	
	private List<GameObject> digits = new List<GameObject>();
	private float zoomTimer = -1f;
	
	/// <summary>
	/// Replaces whatever was drawn before with the number.
	/// </summary>
	public void DrawNumbers_DefaultPos(int number) {
		Clear();
		List<int> values = CommonFuns.GetNumbers(number);
		for (int i = 0; i < values.Count; i++) {
			GameObject go = (GameObject)Object.Instantiate(Numbers[values[i]]);
			go.transform.parent = transform;
			go.transform.localPosition = DefaultStartPosition + new Vector3(i * NumberInterval, 0, 0);
			go.transform.localEulerAngles = Vector3.zero;
			go.transform.localScale = new Vector3(NumberSize, NumberSize, NumberSize);
			digits.Add(go);
		}
	}
	
	/// <summary>
	/// Draws the number, then swells the digits and brings them back over ZoomTime.
	/// </summary>
	public void DoZoomAnim(int number) {
		DrawNumbers_DefaultPos(number);
		zoomTimer = 0f;
	}
	
	void Update () {
		if (zoomTimer < 0f)
			return;
		
		zoomTimer += Time.deltaTime;
		float size = NumberSize;
		if (zoomTimer >= ZoomTime) {
			zoomTimer = -1f;
		} else {
			size = NumberSize * (1f + ZoomAmount * Mathf.Sin(Mathf.PI * zoomTimer / ZoomTime));
		}
		foreach (GameObject go in digits) {
			go.transform.localScale = new Vector3(size, size, size);
		}
	}
	
	private void Clear() {
		foreach (GameObject go in digits) {
			Object.Destroy(go);
		}
		digits.Clear();
		zoomTimer = -1f;
	}
}
