/*
 * Loops the renderer's main texture through JuanZhus, swapping every JuanZhuInterval seconds and
 * wrapping to index 0 after the last texture.
 */
using UnityEngine;
public class JuanZhu : MonoBehaviour {
	public Texture2D[] JuanZhus;
	public float JuanZhuInterval;
	private int JuanZhuIndex;
	private int JuanZhuCount;
	private float CurrentJuanZhuInterval;

	// Use this for initialization
	void Start () {
		JuanZhuIndex = 0;
		JuanZhuCount = JuanZhus.Length;
		CurrentJuanZhuInterval = JuanZhuInterval; 
	}
	
	// Update is called once per frame
	void Update () {
		doJuanZhuUpdate();
	}
	
	private void doJuanZhuUpdate(){
		CurrentJuanZhuInterval -= Time.smoothDeltaTime;
		if(CurrentJuanZhuInterval<=0){
			// Start assigns no texture, so the first swap shows index 1 and index 0 appears only
			// after a wrap.
			JuanZhuIndex ++;
			if(JuanZhuIndex >= JuanZhuCount){
				JuanZhuIndex = 0;
			}
			renderer.material.mainTexture = JuanZhus[JuanZhuIndex];
			CurrentJuanZhuInterval = JuanZhuInterval;
		}
	}
}
