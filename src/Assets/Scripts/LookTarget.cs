using UnityEngine;

public class LookTarget : MonoBehaviour {
	public Transform myTarget ;
	// Use this for initialization
	void Start () {
		// The target is looked up by scene object name once, then followed every frame.
		GameObject ob = GameObject.Find("testTrig");
		myTarget = ob.transform ;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (myTarget);
	}
}
