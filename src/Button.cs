/*
 * Turns trigger contacts from an object tagged CLICK into button presses. Entering a button's
 * trigger makes it the shared CurrentButton and shows its pressed look. A MenuEvent Up, caught
 * once for the whole class, clicks whichever button is current, and PerformClick routes the click
 * to SystemControl by tag. Update grows a pressed button towards 1.3 times its start scale and
 * shrinks it back on release.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	
	/// <summary>
	/// Shared by all buttons, so at most one is current at a time.
	/// </summary>
	private static Button CurrentButton;
	public static MusicManager MusicManagerIns;
	
	public Menu  Menu;
	public SystemControl SystemControlIns;
	
	public Texture2D Image_Down;
	public Texture2D Image_Normal;

	ButtonState CurrentState;
	
	Vector3 Image_NormalScale;
	float CurrentScale;

	/// <summary>
	/// A static constructor runs once per class, so the handler is registered once however many
	/// buttons exist.
	/// </summary>
	static Button ()
	{
		MenuEvent.ClickEvent += HandleMenuEventClickEvent;
	}

	static void HandleMenuEventClickEvent (MenuEvent e)
	{
		if (e.EventState == MenuEventState.Up){
			if (CurrentButton != null) {
				CurrentButton.PerformClick();
			}
		}
    }

	// Use this for initialization
	void Start () {
		Image_NormalScale = transform.localScale;
		CurrentScale = 1f;
		CurrentState = ButtonState.Normal;
		if (SystemControlIns == null) {
			SystemControlIns = SystemControl.Instance;
		}
		if(MusicManagerIns ==null) {
			MusicManagerIns = MusicManager.Instance;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Scale moves one unit per second, so growing from 1 to 1.3 takes about 0.3 seconds.
		if (CurrentState == ButtonState.Normal) {
			if (CurrentScale > 1f) {
				CurrentScale -= Time.smoothDeltaTime;
				if (CurrentScale <= 1f) {
					CurrentScale = 1f;
				}
				transform.localScale = new Vector3(Image_NormalScale.x * CurrentScale,
				                                    Image_NormalScale.y * CurrentScale,
				                                    Image_NormalScale.z * CurrentScale);
			}
		}else if(CurrentState == ButtonState.TouchIn) {
			if (CurrentScale < 1.3f) {
				CurrentScale += Time.smoothDeltaTime;
				if (CurrentScale >= 1.3f) {
					CurrentScale = 1.3f;
				}
				transform.localScale = new Vector3(Image_NormalScale.x * CurrentScale,
				                                    Image_NormalScale.y * CurrentScale,
				                                    Image_NormalScale.z * CurrentScale);
			}
		}
	}

	void OnTriggerEnter(Collider other) {
        if (other.tag == "CLICK") {
            if (CurrentButton != this) {
                CurrentButton = this;
            }
            SetDown();
        }
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "CLICK") {
			// Only the current button clears itself, so leaving an older button does not cancel a
			// newer one.
			if (CurrentButton == this) {
				CurrentButton = null;
			}
			SetNormal();
		}
	}
	
	void SetNormal() {
		CurrentState = ButtonState.Normal;
		gameObject.renderer.material.mainTexture = Image_Normal;
		if (gameObject.tag == "BTNSTART") {
			Menu.JuanZhuBackLight.animation.Play("JuanZhuBackLightHide");
		}
	}
	
	void SetDown() {
		CurrentState = ButtonState.TouchIn;
		gameObject.renderer.material.mainTexture = Image_Down;
		if (gameObject.tag == "BTNSTART") {
			Menu.JuanZhuBackLight.animation.Play("JuanZhuBackLight");
		}
	}

	/// <summary>
	/// Called on CurrentButton, which it resets and clears first, so a later Up with no new trigger
	/// entry clicks nothing; tags other than these only play the sound.
	/// </summary>
	public void PerformClick() {
		CurrentButton.SetNormal();
		CurrentButton = null;
		MusicManagerIns.PlayButtonClick();
		if (tag == "BTNSTART") {
			SystemControlIns.DoStartGame();
		}else if (tag == "BTNPAUSE") {
			SystemControlIns.PauseGame();
		}else if (tag == "BTNRETURNGAME") {
			SystemControlIns.ReturnGame();
		}else if (tag == "BTNMAINMENU") {
			SystemControlIns.LoadMainMenu();
		}else if (tag == "BTNNEWGAME") {
			SystemControlIns.LoadNewGame();
		}
	}
}
