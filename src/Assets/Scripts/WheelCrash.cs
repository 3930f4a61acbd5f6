/*
 * Handles crashes for a car wheel: on impact it shows sparks, plays sounds and takes damage from
 * the GameUI found on "Main Camera".
 */
using UnityEngine;

public class WheelCrash : MonoBehaviour {
	private GameObject mainCam ;
	private GameUI gameUIsc ;
	public AudioClip crashSound ;
	public AudioClip fireSound ;
	
	private GameObject sparks ;
	private int countSpark = 0;
	// Use this for initialization
	void Start () {
		mainCam = GameObject.Find("Main Camera") ;
		sparks  = GameObject.Find("Sparks") ;
		gameUIsc = mainCam.GetComponent<GameUI>() ;
	}
	
	// Update is called once per frame
	void Update () {
		// Emission started by a hard hit is turned off after 61 frames.
		if(sparks.particleEmitter.emit){
			countSpark ++ ;
			if(countSpark > 60){
				countSpark = 0 ;
				sparks.particleEmitter.emit = false ;
			}
		}
	}
	
	void OnCollisionEnter (Collision colli) {

		float sq = colli.relativeVelocity.sqrMagnitude ;//車速(2)
		
		// Only impacts above 5 show sparks and play the crash clip, but every impact deals damage.
		if(sq>5){
			ContactPoint colP = colli.contacts[0] ;
			Vector3 sparkPos = colP.point ;
			sparks.transform.position = sparkPos ;
			// Switching emission off and then on again restarts it when it is already running.
			sparks.particleEmitter.emit = false ;
			sparks.particleEmitter.emit = true ;
			if(WillNoDestroy.isMute == 0){
				AudioSource.PlayClipAtPoint(crashSound,transform.position,5f);
			}	
		}
		
		// For example, a relative speed of 4 gives a squared value of 16, which removes 8 health.
		gameUIsc.Carhealth -= sq/2 ;
		
		if(WillNoDestroy.isMute == 0 && gameUIsc.Carhealth <= 0.001f){
			
			AudioSource.PlayClipAtPoint(fireSound,transform.position,3f);
		}
	}
}
