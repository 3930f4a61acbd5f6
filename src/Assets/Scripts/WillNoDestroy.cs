/*
 * Holds static game state that is shared between the menu and the level scenes.
 */
using UnityEngine;

public class WillNoDestroy : MonoBehaviour {
	/// <summary>
	/// 0 until the menu has shown the title once; after that it is 1.
	/// </summary>
	public static int hasEnterGame = 0 ;
	
	/// <summary>
	/// 1 means muted; callers check it before playing sounds.
	/// </summary>
	public static int isMute = 0 ;

	public static int CurrentLevel = 1 ;
	
	public static int TotalLevel = 1 ;
	
	/// <summary>
	/// Per-level ranks, loaded from PlayerPrefs by the menu and shown there as rank frame + 1.
	/// </summary>
	public static int lvRank1 ;
	public static int lvRank2 ;
	public static int lvRank3 ;
	public static int lvRank4 ;
	public static int lvRank5 ;
	public static int lvRank6 ;
	public static int lvRank7 ;
	public static int lvRank8 ;
	public static int lvRank9 ;
	public static int lvRank10 ;
	public static int lvRank11 ;
	public static int lvRank12 ;
	public static int lvRank13 ;
	public static int lvRank14 ;
	public static int lvRank15 ;
	public static int lvRank16 ;
	public static int lvRank17 ;
	public static int lvRank18 ;
	public static int lvRank19 ;
	public static int lvRank20 ;
	
	void Awake () {
		// Keeps this object alive when a new scene loads.
		DontDestroyOnLoad(this.transform.gameObject);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
