using UnityEngine;

public class spawnweapon : MonoBehaviour {

    public GameObject[] weaponslist;
	// Use this for initialization
	void Start ()
    {
        // GetInt returns 0 when "gun" is unset. The value must be a valid index into weaponslist.
        int gunnumber = PlayerPrefs.GetInt("gun");
        Instantiate(weaponslist[gunnumber], transform.position, Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
