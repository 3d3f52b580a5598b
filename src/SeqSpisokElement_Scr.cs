/*
 * A list row that knows its index, set through a SetNum message. A tap reports its label and index
 * to the list as the choice, and PlaySnd plays that sound.
 */
using UnityEngine;

public class SeqSpisokElement_Scr : MonoBehaviour {
	GameObject Obj_root = null;
	int V_num = -1;
	
	public int V_num_sv {
		get {return V_num;}
	}
	
	void Awake () {
		Obj_root = GameObject.Find("UI Root");
	}
	
	void Update () {
	}
	
	//Actions
	void SetNum (int Num) {
		V_num = Num;
	}
	
	void OnPressDrag(bool pressed) {
		GetComponent<SeqSpisokDrag_Scr>().Obj_spisok_sv.GetComponent<SeqSpisok_Scr>().Choose(transform.FindChild("Label").GetComponent<UILabel>().text, V_num);
	}
	
	void PlaySnd() {
		if (V_num >= 0) {
			Obj_root.GetComponent<SeqSystem_Scr>().PlaySndNum(V_num);
		}
	}
}
