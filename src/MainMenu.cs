using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    /// <summary>
    /// Loads the scene at build index 1.
    /// </summary>
    public void _MainMenu()
    {
        SceneManager.LoadScene(1);
    }
}
