/*
 * Reveals a Text component's starting content one character at a time while game time is slowed to
 * 0.001, until Release restores normal speed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextTyper : MonoBehaviour {
	public AudioClip typeSound1;
	public AudioSource typeSound2;
	public float letterPause = 0.2f;
	string message;
	Text textComp;
	// Use this for initialization
	void Start() {
		Time.timeScale=0.001f;
		textComp = GetComponent<Text>();
        message = textComp.text;
        textComp.text = string.Empty;
        StartCoroutine(TypeText());
	}

	public void Release()
	{
		 Time.timeScale=1;
	}
	IEnumerator TypeText() {
        foreach (char letter in message)
        {
            textComp.text += letter;
			if(typeSound1 && typeSound2)
			{
			typeSound2.PlayOneShot(typeSound1);
			}
			yield return 0;
			// WaitForSeconds uses scaled time, so while timeScale is 0.001 a 0.2 pause lasts about
			// 200 real seconds.
			yield return new WaitForSeconds(letterPause);
        }
    }
}
