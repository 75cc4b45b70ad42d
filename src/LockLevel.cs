using UnityEngine;

/// <summary>
/// Creates lock keys "Level1:2" through "Level1:39" with value 0. Only missing keys are written, so
/// saved unlocks survive.
/// </summary>
public class LockLevel : MonoBehaviour {

	// Index to access world level
	private int worldIndex;
	
	// Index to access level
	private int levelIndex;
	
	public static int worlds = 1;   /// == Number Of World You have/
	
	public static int levels = 39;  /// == Number Of Levels You have/
	

	// Use this for initialization
	void Start () {
		LockLevels();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	// LockLevels() is used to lock the different levels
	void LockLevels() {
		
		//unlock
		for (int i = 0; i < worlds; i++) {
			
			// j from 1 to levels - 1 makes levelIndex run from 2 to levels.
			for (int j = 1; j < levels; j++) {
				
				worldIndex = i+1;
				levelIndex = j+1;
				
				//update key only for first time
				if(!PlayerPrefs.HasKey("Level" + worldIndex.ToString() + ":" + levelIndex.ToString()))
				{
					PlayerPrefs.SetInt("Level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 0);
				}
			}
		}
	}

}
