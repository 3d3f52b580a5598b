using UnityEngine;
using System;

public class SeqBPMinput_Scr : MonoBehaviour {

	int V_BPM;
	public int V_max;
	public int V_min;
	GameObject Obj_root;
	
	
	void Awake(){
		Obj_root = GameObject.Find("UI Root");
		
		// The label text shown at start becomes the default text before the first SetBPM reads it.
		this.GetComponent<UIInput>().defaultText = this.GetComponent<UIInput>().label.text;
		SetBPM();
	}

	/// <summary>
	/// Parses the field, clamps it to V_min..V_max, writes it back to the label and value, then
	/// pushes it to the sequencer and saves it as "BPM". Empty or non-numeric text keeps the last
	/// tempo.
	/// </summary>
	public void SetBPM () {
		V_BPM = Mathf.Clamp(int.TryParse(this.GetComponent<UIInput>().label.text, out int V_typed) ? V_typed : V_BPM, V_min, V_max);
		this.GetComponent<UIInput>().label.text = V_BPM.ToString();
		this.GetComponent<UIInput>().UpdateLabel();
		this.GetComponent<UIInput>().label.text = V_BPM.ToString();
		this.GetComponent<UIInput>().value = V_BPM.ToString();
		Obj_root.GetComponent<SeqSystem_Scr>().V_BPM_sv = V_BPM;
		PlayerPrefs.SetInt("BPM",Obj_root.GetComponent<SeqSystem_Scr>().V_BPM_sv);
	}
	
	/// <summary>
	/// Applies the typed value without rewriting the field, so the text can stay as the user typed
	/// it.
	/// </summary>
	public void ChangeBPM () {
		V_BPM = Mathf.Clamp(int.TryParse(this.GetComponent<UIInput>().label.text, out int V_typed) ? V_typed : V_BPM, V_min, V_max);
		Obj_root.GetComponent<SeqSystem_Scr>().V_BPM_sv = V_BPM;
		PlayerPrefs.SetInt("BPM",Obj_root.GetComponent<SeqSystem_Scr>().V_BPM_sv);
	}
}
