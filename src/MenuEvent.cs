/*
 * Moves this object under the pointer in ForeCamera's view and raises the static ClickEvent with
 * itself on press, drag and release. EventState is set to Down, Move or Up before each raise.
 * Mouse input is tested first, and the first touch is read only when no mouse button is down, held
 * or released this frame. A mouse release also parks the object off to x -100 after the event.
 */
using UnityEngine;

public delegate void delegate_MenuEvent(MenuEvent obj);
public class MenuEvent : MonoBehaviour {
	
	public const string Menu_Start = "MENU_START";
	
	
	public MenuEventState EventState;
	public SystemControl SystemControlIns;
	public static event delegate_MenuEvent ClickEvent;
	
	public Camera ForeCamera; // The Camera
	
	float defaultZ;
	
	// Use this for initialization
	void Start () {
		// Records the object's depth from the camera so SetPosition can place it back at the same
		// distance.
		Vector3 pos = this.ForeCamera.WorldToScreenPoint(transform.position);
		defaultZ = pos.z;
		EventState = MenuEventState.None;
		if (this.SystemControlIns == null){
			this.SystemControlIns = SystemControl.Instance;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			EventState = MenuEventState.Down;
			SetPosition(Input.mousePosition);
			if (ClickEvent!=null){
				ClickEvent(this);
			}
		} else if(Input.GetMouseButton(0)) {
			EventState = MenuEventState.Move;
			SetPosition(Input.mousePosition);
			if (ClickEvent!=null){
				ClickEvent(this);
			}
		}else if (Input.GetMouseButtonUp(0)) {
			EventState = MenuEventState.Up;
			SetPosition(Input.mousePosition);
			if (ClickEvent!=null){
				ClickEvent(this);
			}
			HideEventTrigerGo();
			// 设置一个值，防止在上次接收的事件并未执行完的时候被下次Touch（mouse移到trigger position时）所触发
		}else if(Input.touchCount > 0 ){
			// Only the first touch is followed; extra fingers are ignored.
			Touch myTouch = Input.touches[0];
			SetPosition(myTouch.position);
			if(myTouch.phase == TouchPhase.Began){
				EventState = MenuEventState.Down;
				if (ClickEvent!=null){
					ClickEvent(this);
				}
			}
			else if(myTouch.phase == TouchPhase.Moved){
				EventState = MenuEventState.Move;
				if (ClickEvent!=null){
					ClickEvent(this);
				}
			}else{
				EventState = MenuEventState.Up;
				if (ClickEvent!=null){
					ClickEvent(this);
				}
			}
		}else{
			EventState = MenuEventState.None;
		}
 
	}
	
	private void SetPosition(Vector3 screenPos){
		// Without this depth, ScreenToWorldPoint would use the mouse's z of 0 and put the object
		// at the camera plane.
		screenPos.z = defaultZ;
		transform.position = this.ForeCamera.ScreenToWorldPoint(screenPos);
	}
	
	public void HideEventTrigerGo() {
		Vector3 temp = transform.position;
		temp.x = -100;
		transform.position = temp;
	}
}
