// Stand-in for Unity's Standard Assets car control: holds the steering h and throttle v that GameUI writes; no car physics.
using UnityEngine;

public class CarUserControl : MonoBehaviour {
	public float h ;
	public float v ;
	
	internal override string Show () {
		return "car h " + h + " v " + v ;
	}
}
