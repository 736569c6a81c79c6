using UnityEngine;

/// <summary>
/// Spins the object about its local Z axis.
/// </summary>
public class LoadingAnim : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 v = transform.localEulerAngles;
		// The speed is about 400 degrees per second.
		v.z += Time.smoothDeltaTime * 400;
		transform.localEulerAngles = v;
	}
}
