using UnityEngine;

public class PlaySoundScr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Plays only on press down, not on release; needs an AudioSource.
	/// </summary>
	void OnPress (bool pressed)
	{
		if (pressed)
		{
			GetComponent<AudioSource>().Play();
		}
		
	}
}
