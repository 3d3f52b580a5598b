/*
 * Each frame, this copies the three slider values, doubled, into the low, mid and high settings of
 * the equalizer component on the object named Main Camera.
 */
using UnityEngine;

public class Equalizer_Scr : MonoBehaviour {

	public GameObject Obj_min;
	public GameObject Obj_mid;
	public GameObject Obj_max;

	GameObject Obj_camera;

	// Use this for initialization
	void Awake () {

		Obj_camera = GameObject.Find("Main Camera");

	}
	
	// Update is called once per frame
	void Update () {

		// The camera is looked up once in Awake, so if it was not found every update does nothing.
		if (Obj_camera != null){
			Obj_camera.GetComponent<SEF_Equalizer>().lowFreq = Obj_min.GetComponent<UISlider>().value * 2;
			Obj_camera.GetComponent<SEF_Equalizer>().midFreq = Obj_mid.GetComponent<UISlider>().value * 2;
			Obj_camera.GetComponent<SEF_Equalizer>().highFreq = Obj_max.GetComponent<UISlider>().value * 2;
		}

	}
}
