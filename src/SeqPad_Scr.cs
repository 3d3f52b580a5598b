/*
 * Drives one sequencer pad from its slot V_seq_num in the SeqSystem_Scr on "UI Root". Each frame
 * the slot picks the texture: disabled when its sound number is negative, lit while the step is
 * active or just after a press, otherwise the original. It also writes the label. A press plays
 * the pad. Edit fades in the panel and fills the shared list with sound names; the list's buttons
 * then call LoadPreset or CancelPreset here. Texture swaps are queued in Tex_new and applied in
 * FixedUpdate.
 */
using UnityEngine;

public class SeqPad_Scr : MonoBehaviour {

	public GameObject Obj_panel;
	public GameObject Obj_spisok;
	public GameObject Obj_load_b;
	public GameObject Obj_prefab;

	int V_state = 0;
	[HideInInspector]
	public int V_seq_num = 0;
	int V_stepper = -1;
	int V_stepper2 = 0;

	public Texture Tex_on;
	public Texture Tex_dis;
	Texture Tex_off;
	Texture Tex_new = null;

	GameObject Obj_root = null;

	/// <summary>
	/// Setting -1 starts the fade-out and sends signal 4 to the system. Other values only change
	/// the fade state.
	/// </summary>
	public int V_state_sv {
		set {
			V_state = value;
			
			if (value == -1) {
				Obj_root.GetComponent<SeqSystem_Scr>().SeqSignal(4);
			}
		}
	}
	
	void Awake () {
		Obj_root = GameObject.Find("UI Root");
		Obj_panel = GameObject.Find("PresetSetter");
		Obj_spisok = GameObject.Find("SpisokPanel");
		Obj_load_b = GameObject.Find("SaveButton_spisok");

		Tex_off = GetComponent<UITexture>().mainTexture;
	}
	
	void FixedUpdate () {
		// A queued texture is applied only once V_stepper2 is zero or below, and then blocks
		// further swaps for 5 decrements. Update makes those decrements only while the slot has a
		// sound. A disabled slot sets V_stepper2 to -1, so its texture goes on at the next fixed
		// step.
		if (V_stepper2 <= 0 && Tex_new != null) {
			GetComponent<UITexture>().mainTexture = Tex_new;
			Tex_new = null;
			V_stepper2 = 5;
		}
	}
	
	void Update () {
		if (V_state == 1) {
			Obj_panel.GetComponent<UIWidget>().alpha += 0.1f; 
			
			if (Obj_panel.GetComponent<UIWidget>().alpha >= 1f) {
				Obj_panel.GetComponent<UIWidget>().alpha = 1f;
				V_state = 0;
			}
		} 
		else if (V_state == -1) {
			Obj_panel.GetComponent<UIWidget>().alpha -= 0.1f; 
			
			if (Obj_panel.GetComponent<UIWidget>().alpha <= 0f) {
				V_state = 0;
				Obj_load_b.GetComponent<UITexture>().alpha = 1f;
			}
		}
		
		//Graphics
		if (Obj_root.GetComponent<SeqSystem_Scr>().GetBool(V_seq_num) == -1) {
			V_stepper --;
		}
		else if (Obj_root.GetComponent<SeqSystem_Scr>().GetBool(V_seq_num) == 1) { 
			V_stepper = 1;
		}
		else {
			V_stepper = -1;
		}
		
		if (Obj_root.GetComponent<SeqSystem_Scr>().V_snds[V_seq_num] < 0) {
			if (GetComponent<UITexture>().mainTexture != Tex_dis) {
				Tex_new = Tex_dis;
				V_stepper2 = -1;
			}
		}
		else {
			if (V_stepper >= 0 && (GetComponent<UITexture>().mainTexture != Tex_on)) {
				Tex_new = Tex_on;
			}
			
			if (V_stepper < 0 && (GetComponent<UITexture>().mainTexture != Tex_off)) {
				Tex_new = Tex_off;
			}

			if (V_stepper2 > 0) {
				V_stepper2 --;
			}
		}
		
		// ChangeLabel
		if (Obj_root.GetComponent<SeqSystem_Scr>().V_snds[V_seq_num] >= 0) {
			// The sound index is shown counted from one, so a V_snds value of 2 gives the pad
			// label followed by 3.
			transform.FindChild("Label").GetComponent<UILabel>().text = Obj_root.GetComponent<SeqSystem_Scr>().GetPadLabel(V_seq_num) + " " + (Obj_root.GetComponent<SeqSystem_Scr>().V_snds[V_seq_num] + 1).ToString();
		}
		else {
			transform.FindChild("Label").GetComponent<UILabel>().text = " ";
		}
		
	}
	
	
	//Actions
	void OnPress(bool pressed) {
		if (pressed) {
			if (Obj_root.GetComponent<SeqSystem_Scr>().V_snds[V_seq_num] >= 0) {
				Obj_root.GetComponent<SeqSystem_Scr>().PadPlay(V_seq_num);
				V_stepper = 10;
				// When V_ThisStep_tmr_sv is negative, the lit texture is queued at once. Otherwise
				// Update's V_stepper check picks it.
				if (Obj_root.GetComponent<SeqSystem_Scr>().V_ThisStep_tmr_sv < 0f) {
					Tex_new = Tex_on;
				}
	 		 }
		}
	}
	
	public void Clear() {
		Obj_root.GetComponent<SeqSystem_Scr>().PadClear(V_seq_num);
		Debug.Log("Clear");
	}
	
	public void Edit() {
		V_state = 1;
		
		Obj_root.GetComponent<SeqSystem_Scr>().SeqSignal(3);
		
		Obj_spisok.GetComponent<SeqSpisok_Scr>().ClearSpisok();
		Obj_spisok.GetComponent<SeqSpisok_Scr>().Obj_setter = this.gameObject;
		
		Obj_load_b.GetComponent<UITexture>().alpha = 0f;

		// List rows get sound names numbered from 1, filled only up to the shorter of the two
		// arrays.
		for (int a = 0; a < Obj_spisok.GetComponent<SeqSpisok_Scr>().Str_names.Length; a ++) {
			if (a < Obj_root.GetComponent<SeqSystem_Scr>().Str_snds.Length) {
				Obj_spisok.GetComponent<SeqSpisok_Scr>().Str_names[a] = Obj_root.GetComponent<SeqSystem_Scr>().Str_snds[a] + " " + (a + 1).ToString();
			}
			else {
				break;
			}
		}
		
		Obj_spisok.GetComponent<SeqSpisok_Scr>().Obj_setter = this.gameObject;
		Obj_spisok.GetComponent<SeqSpisok_Scr>().Prefab_element = Obj_prefab;
		Obj_spisok.GetComponent<SeqSpisok_Scr>().InitSpisok(0f, 0f);
		
		Debug.Log("Open");
		
	}
	
	public void LoadPreset(int Num) {
		if (Num >= 0) {
			Obj_root.GetComponent<SeqSystem_Scr>().V_snds[V_seq_num] = Num;

			Debug.Log(Num);
			Debug.Log("Pad load");
			
		}
	}
	
	public void CancelPreset() {
		V_state_sv = -1;
	}
}
