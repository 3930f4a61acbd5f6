/*
 * Tracks how many of the ten named body colliders are inside this trigger and eases a percentage
 * toward 10 points per collider. The trigger callbacks raise or lower the count, and each frame
 * Update moves currentPercent one step toward the target.
 */
using UnityEngine;

public class TriggerTest : MonoBehaviour {
	int countPercent ;
	
	int totalPercent ;
	
	public int currentPercent ;
	// Use this for initialization
	void Start () {
		currentPercent = 0 ;
		totalPercent = 0 ;
	}
	
	// Update is called once per frame
	void Update () {
		// For example, with 3 colliders inside, the target is 30; from 0, currentPercent climbs by
		// 1 per frame and reaches 30 after 30 frames.
		totalPercent = countPercent * 10 ;
		if(totalPercent >currentPercent){
			currentPercent ++ ;
		}else if(totalPercent <currentPercent) {
			currentPercent -- ;
		}
	}
	
	#region Trigger Test
	/// <summary>
	/// Only objects named BodyCollider1 to BodyCollider10 change the count; every other collider is
	/// ignored.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.name == "BodyCollider1"){
			countPercent++ ;
		}
		if(other.gameObject.name == "BodyCollider2"){
			countPercent++ ;
		}
		if(other.gameObject.name == "BodyCollider3"){
			countPercent++ ;
		}
		if(other.gameObject.name == "BodyCollider4"){
			countPercent++ ;
		}
		if(other.gameObject.name == "BodyCollider5"){
			countPercent++ ;
		}
		if(other.gameObject.name == "BodyCollider6"){
			countPercent++ ;
		}
		if(other.gameObject.name == "BodyCollider7"){
			countPercent++ ;
		}
		if(other.gameObject.name == "BodyCollider8"){
			countPercent++ ;
		}
		if(other.gameObject.name == "BodyCollider9"){
			countPercent++ ;
		}
		if(other.gameObject.name == "BodyCollider10"){
			countPercent++ ;
		}
		
		
	}
	/// <summary>
	/// Mirrors OnTriggerEnter, so a collider that leaves undoes its own increment.
	/// </summary>
	void OnTriggerExit (Collider other) {
		if(other.gameObject.name == "BodyCollider1"){
			countPercent-- ;
		}
		if(other.gameObject.name == "BodyCollider2"){
			countPercent-- ;
		}
		if(other.gameObject.name == "BodyCollider3"){
			countPercent-- ;
		}
		if(other.gameObject.name == "BodyCollider4"){
			countPercent-- ;
		}
		if(other.gameObject.name == "BodyCollider5"){
			countPercent-- ;
		}
		if(other.gameObject.name == "BodyCollider6"){
			countPercent-- ;
		}
		if(other.gameObject.name == "BodyCollider7"){
			countPercent-- ;
		}
		if(other.gameObject.name == "BodyCollider8"){
			countPercent-- ;
		}
		if(other.gameObject.name == "BodyCollider9"){
			countPercent-- ;
		}
		if(other.gameObject.name == "BodyCollider10"){
			countPercent-- ;
		}
	}
	#endregion
}
