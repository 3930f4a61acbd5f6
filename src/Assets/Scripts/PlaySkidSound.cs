using UnityEngine;

public class PlaySkidSound : MonoBehaviour {
	public int count = 0 ;
	private AudioSource audioSource ;
	
	// Use this for initialization
	void Start () {
		
		audioSource = gameObject.GetComponent<AudioSource>() ;
	
	}
	
	// Update is called once per frame
	void Update () {
		// Frame counter: the sound starts on frame 1 and stops on frame 90. Set count to 0 to
		// replay it.
		count ++ ;
		if(count == 1){
			audioSource.volume = 4f ;
			audioSource.Play();	
			Debug.Log ("play skid sound") ;
		}
		
		if(count == 90){
			audioSource.Stop() ;	
		}
	}
}
