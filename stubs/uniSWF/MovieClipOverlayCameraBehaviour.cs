// Stand-in for uniSWF's overlay camera: holds the stage and turns the pointer into stage mouse events; nothing is drawn.
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

public class MovieClipOverlayCameraBehaviour : MonoBehaviour {
	public static MovieClipOverlayCameraBehaviour instance ;
	public Stage stage ;
	private DisplayObject overObject ;
	
	void Awake () {
		instance = this ;
		stage = new Stage() ;
	}
	
	void Update () {
		DisplayObject hit = stage.hitTest(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0, 0) ;
		if(hit != overObject){
			if(overObject != null){
				overObject.bubble(MouseEvent.MOUSE_LEAVE) ;
			}
			overObject = hit ;
			if(hit != null){
				hit.bubble(MouseEvent.MOUSE_ENTER) ;
			}
		}
		if(hit != null && Input.GetMouseButtonDown(0)){
			hit.bubble(MouseEvent.MOUSE_DOWN) ;
		}
		if(hit != null && Input.GetMouseButtonUp(0)){
			hit.bubble(MouseEvent.MOUSE_UP) ;
		}
	}
}
