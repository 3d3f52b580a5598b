/*
 * Writes this slider's value into SeqSystem_Scr's grid at position V_y_sv, choosing volume, pitch
 * or pan by the parent's V_type_on.
 */
using UnityEngine;

public class SeqSlider_Scr : MonoBehaviour {

	int V_x;
	int V_y;
	int V_type;
	
	public int V_y_sv;
	
	GameObject Obj_root;
	
	void Awake () {
		Obj_root = GameObject.Find("UI Root");
	}
	
	public void ForSlider () {
		int V_type_on = this.transform.parent.GetComponent<SlidersAnchor_Scr>().V_type_on;
		
		// The 0..1 slider value is stored as is for volume, shifted to 0.5..1.5 for pitch and
		// scaled to -1..1 for pan; e.g. 0.75 gives pitch 1.25 or pan 0.5. Each case writes second
		// index V_y_sv for every first index below V_max_steps.
		switch (V_type_on){
			case 0://Volume
				for (int i = 0; i < Obj_root.GetComponent<SeqSystem_Scr>().V_max_steps; i++){
					Obj_root.GetComponent<SeqSystem_Scr>().V_step_vol[i,V_y_sv] = this.GetComponent<UISlider>().value;
				}
				break;
			case 1://Pitch
				for (int i = 0; i < Obj_root.GetComponent<SeqSystem_Scr>().V_max_steps; i++){
					Obj_root.GetComponent<SeqSystem_Scr>().V_step_pitch[i,V_y_sv] = this.GetComponent<UISlider>().value+0.5f;
				}
				break;
			case 2://Pan
				for (int i = 0; i < Obj_root.GetComponent<SeqSystem_Scr>().V_max_steps; i++){
					Obj_root.GetComponent<SeqSystem_Scr>().V_step_pan[i,V_y_sv] = (this.GetComponent<UISlider>().value-0.5f)*2.0f;
				}
				break;
		}
	}
	
}
