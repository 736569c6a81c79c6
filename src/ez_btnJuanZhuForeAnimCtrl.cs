/*
 * Starts hidden. Every AnimInterval seconds it restores unit scale and plays the PackedSprite's
 * first animation, then hides again by zero scale once that animation stops.
 */
using UnityEngine;

public class ez_btnJuanZhuForeAnimCtrl : MonoBehaviour
{
	public float AnimInterval;
	private float CurrentInterval;
	PackedSprite ps;
	// Use this for initialization
	void Start ()
	{
		ps = gameObject.GetComponent<PackedSprite>();
		CurrentInterval = AnimInterval;
		transform.localScale = Vector3.zero;
	}

	// Update is called once per frame
	void Update ()
	{
		CurrentInterval -= Time.smoothDeltaTime;
		if(CurrentInterval<=0)
		{
			transform.localScale = new Vector3 (1,1,1);
			ps.PlayAnim(0);
			CurrentInterval = AnimInterval;
		}else if(ps.IsAnimating()==false)
			transform.localScale = Vector3.zero;
	}
}
