/*
 * Places a steering wheel on the overlay stage and turns pointer drags on it into an angle exposed
 * through GetAngle. Pressing the wheel stores the pointer's offset from the current angle. Each
 * Update then follows the pointer while the button is held, limited to plus or minus maxAngle, and
 * after release eases back to zero. Pausing hides the wheel and zeroes the angle.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

public class wheelUI : MonoBehaviour {
	public float maxAngle = 90 ;
	public float speed = 5 ;
	
	private MovieClip wheel ;
	private float angle ;
	private float grabAngle ;
	private bool isGrab ;
	private bool isPause ;
	
	void Start () {
		if(MovieClipOverlayCameraBehaviour.instance == null){
			return;
		}
		
		wheel = new MovieClip("Images/GameMenu.swf:WheelImg") ;
		wheel.name = "wheel" ;
		MovieClipOverlayCameraBehaviour.instance.stage.addChild(wheel) ;
		
		wheel.x = 10 ;
		wheel.y = Screen.height - wheel.height*0.7f ;
		wheel.addEventListener(MouseEvent.MOUSE_DOWN, onPressWheel) ;
		
		SetPause(isPause ? 1 : 0) ;
	}
	
	void Update () {
		if(wheel == null){
			return ;
		}
		
		if(isGrab && Input.GetMouseButton(0)){
			// With maxAngle 90, pressing at pointer 30° while angle is 0 sets grabAngle 30, and
			// dragging to 150° gives DeltaAngle 120, which is clamped to 90.
			angle = Mathf.Clamp(Mathf.DeltaAngle(grabAngle, PointerAngle()), -maxAngle, maxAngle) ;
		}else {
			isGrab = false ;
			angle = Mathf.MoveTowards(angle, 0, speed) ;
		}
		wheel.rotation = -angle ;
	}
	
	//the pointer's angle around the wheel's centre, counter-clockwise on Unity's y-up screen
	float PointerAngle () {
		float cx = wheel.x + wheel.width/2 ;
		float cy = Screen.height - (wheel.y + wheel.height/2) ;
		return Mathf.Atan2(Input.mousePosition.y - cy, Input.mousePosition.x - cx)*Mathf.Rad2Deg ;
	}
	
	void onPressWheel (CEvent e) {
		isGrab = true ;
		grabAngle = PointerAngle() - angle ;
	}
	
	public float GetAngle () {
		return angle ;
	}
	
	public void SetPause (int pause) {
		isPause = pause == 1 ;
		if(isPause){
			isGrab = false ;
			angle = 0 ;
		}
		if(wheel != null){
			wheel.visible = !isPause ;
			wheel.mouseEnabled = !isPause ;
		}
	}
}
