/*
 * When pressed, asks the BlackPanelScr on Obj_black to fade out and load SceneNum; releases are
 * ignored.
 */
using UnityEngine;

public class BlackPanel_GoTo : MonoBehaviour {

	public GameObject Obj_black;
	public int SceneNum;
	

	// Use this for initialization
	void Start () {
	
	}
	
	void OnPress (bool pressed)
	{
		
		if (pressed == true) {Obj_black.GetComponent<BlackPanelScr>().GoToScene(SceneNum);}
		
	}
}
