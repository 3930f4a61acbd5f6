/*
 * Empty Unity component whose start, update and SetTest methods do nothing.
 */
using UnityEngine;

public class LevelMgr1 : MonoBehaviour {
	
	void Start () {
		
	}
	void Update () {
	
	}
	
	
	public void SetTest()
	{
	}
}
