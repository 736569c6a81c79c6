/*
 * Shows the end-of-run rating in two stages. Reset clears the PauseMenu counters, rates the
 * distance by one set of thresholds to light stars and a matching JiBais entry, and draws meters
 * divided by 60. When PauseMenu reports its numbers shown, NumberShowed rates the run again by
 * higher thresholds. Update then fades the matching ChengHaos entry in while shrinking it, and
 * spawns ChengHaoAnimPrefab there.
 */
using UnityEngine;

public class GameFail : MonoBehaviour {
	
	public GameObject ChengHaoAnimPrefab;
	public UIStateToggleBtn[] Stars;
	public GameObject[] JiBais;
	public GameObject[] ChengHaos;
	
	PauseMenu PM;
	
	NumberShow NS;
	
	public bool ShowChengHao;
	
	GameObject CurrentGo;
	Material CurrentMaterial;
	
	Color CurrentColor;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (ShowChengHao) {
			CurrentColor.a += Time.deltaTime;
			if (CurrentColor.a >= 1f) {
				CurrentColor.a = 1f;
				ShowChengHao = false;
				GameObject go = (GameObject)Instantiate(ChengHaoAnimPrefab);
				go.transform.position = CurrentGo.transform.position;
				MusicManager.Instance.PlayBaiBaoXiang();
			}
			CurrentMaterial.SetColor("_TintColor",CurrentColor);
			
			// Alpha 0.25 gives scale 1.75; the scale reaches 1 as the title becomes opaque, after
			// about one second.
			float scale = 2f - CurrentColor.a;
			CurrentGo.transform.localScale = new Vector3(scale,scale,scale);
		}
	}
	
	public void Reset() {
		ShowChengHao = false;
		PM  = gameObject.GetComponent<PauseMenu>();
		// Removing before adding keeps repeated resets from subscribing NumberShowed more than
		// once.
		PM.event_ShowNumberFinished-=NumberShowed;
		PM.event_ShowNumberFinished+=NumberShowed;
		NS = gameObject.GetComponent<NumberShow>();
		PM.CurrentDistance = 0;
		PM.CurrentGold = 0;
		PM.CurrentScore = 0;
		PM.ShowNumberInAddWay = true;
		int meter = PM.Info.CurrentMeter;
		for(int i = 0 ; i < JiBais.Length ; i ++) {
			JiBais[i].active = false;
		}
		for(int i = 0;i < ChengHaos.Length ; i ++) {
			ChengHaos[i].active = false;
		}
		for(int i = 0 ; i < Stars.Length ; i++) {
			Stars[i].SetState(0);
		}
		int starIndex = 0;
		int jiBaiNumber = 20;
		
		if (meter < 400) {
			starIndex = 0;
		}else if(meter < 1200) {
			starIndex = 1;
		}else if(meter < 2000) {
			starIndex = 2;
		}else if(meter < 4000) {
			starIndex = 3;
		}else {
			starIndex = 4;
		}
		// Stars up to and including starIndex light, so Stars, JiBais and ChengHaos need five
		// entries; 1500 meters lights three stars here.
		for(int i = 0 ; i <= starIndex ; i++) {
			Stars[i].SetState(1);
		}
		jiBaiNumber = meter / 60;
		// For example, 1500 meters gives 25, and anything under 600 meters gives 10.
		jiBaiNumber = Mathf.Clamp(jiBaiNumber,10,98);
		JiBais[starIndex].active = true;
		NS.DrawNumbers_DefaultPos(jiBaiNumber);
	}
	
	void NumberShowed() {
		if (PM == null) {
			PM  = gameObject.GetComponent<PauseMenu>();
		}
		ShowChengHao = true;
		int meter = PM.Info.CurrentMeter;
		int starIndex = 0;
		for(int i = 0 ; i < Stars.Length ; i++) {
			Stars[i].SetState(0);
		}
		// These bounds are inclusive and higher than Reset's, so 1500 meters rates index 1 here
		// against 2 there.
		if (meter <= 500) {
			starIndex = 0;
		}else if(meter <= 1500) {
			starIndex = 1;
		}else if(meter <= 3000) {
			starIndex = 2;
		}else if(meter <= 6000) {
			starIndex = 3;
		}else {
			starIndex = 4;
		}
		for(int i = 0 ; i <= starIndex ; i ++) {
			Stars[i].SetState(1);
		}
		
		GameObject ChengHaoGo = ChengHaos[starIndex];
		ChengHaoGo.active = true;
		
		CurrentGo = ChengHaoGo;
		CurrentMaterial = ChengHaoGo.renderer.material;
		CurrentColor = CurrentMaterial.GetColor("_TintColor");
		CurrentColor.a = 0f;
		
		CurrentMaterial.SetColor("_TintColor",CurrentColor);
		
		ChengHaoGo.transform.localScale = new Vector3(2,2,2);
		
	}
}
