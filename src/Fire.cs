/*
 * Switches the particle emitter on within 40 units of the player and off beyond, checking ten
 * times a second after a one-second delay rather than every frame.
 */
using UnityEngine;
public class Fire : MonoBehaviour {

    ParticleEmitter Emitter;

    public Player Player;
	// Use this for initialization
	void Start () {
        Emitter = GetComponent<ParticleEmitter>();
        InvokeRepeating("CheckFire", 1, 0.1f);
	}
	
	void CheckFire () {

        if (Vector3.Distance(Player.transform.position, transform.position) < 40)
        {
            Emitter.emit = true;
        }
        else
        {
            Emitter.emit = false;
        }
	}
}
