using UnityEngine;

public class TestAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Plays CarIntro once on start; the object needs an Animation component.
		gameObject.animation.Play("CarIntro") ;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
