using UnityEngine;

public class restartscript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    /// <summary>
    /// Loads the scene at build index level, which must be in build settings.
    /// </summary>
    public void selectlevel(int level)
    {
        Application.LoadLevel(level);
    }
}
