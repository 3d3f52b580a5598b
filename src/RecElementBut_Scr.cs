/*
 * Passes a tap, received as OnPressDrag, to Obj as OnPressBut with this button's Num.
 */
using UnityEngine;

public class RecElementBut_Scr : MonoBehaviour {

	public GameObject Obj;
	public int Num;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnPressDrag(bool pressed){
		if (pressed==true){
			Obj.SendMessage("OnPressBut",Num,SendMessageOptions.DontRequireReceiver);
		}
	}
}
