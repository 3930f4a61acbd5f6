using UnityEngine;

public class lockYAxis : MonoBehaviour {
	public float yAxis ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// This only stops downward movement; the object can still rise above yAxis.
		if(transform.position.y < yAxis){
			transform.position = new Vector3(transform.position.x,yAxis,transform.position.z) ;
		}
	
	
	}
}
