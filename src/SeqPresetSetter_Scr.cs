/*
 * Stores and restores whole sequencer setups in PlayerPrefs, under keys made of the prefix strings
 * plus "_" and the preset number. On the first Update it loads the last used preset, or preset 0.
 * Pressing the button fades in the panel and fills the shared list with preset names; the list's
 * buttons then call SavePreset, LoadPreset or CancelPreset. A preset counts as saved when its
 * isSave key is 1. Otherwise loading falls back to the built-in preset objects in Obj_presets.
 */
using UnityEngine;

public class SeqPresetSetter_Scr : MonoBehaviour {
	int V_cur_preset = 0;
	
	public string Str_save_name;
	public string Str_save_isSave;
	public string Str_save_m;
	public string Str_save_mm;
	public string Str_save_last; //Last Preset
	
	public GameObject Obj_panel;
	public GameObject Obj_spisok;
	public GameObject Obj_prefab;
	
	int V_state = 0;
	GameObject Obj_root = null;
	
	/// <summary>
	/// Built-in presets. Each holds a UILabel with its display name and a SeqPreset_Scr with one
	/// sound number per pad.
	/// </summary>
	public GameObject[] Obj_presets = new GameObject[5];
	/// <summary>
	/// Defers the initial load from Awake to the first Update.
	/// </summary>
	int V_load_Step = 1;
	
	public int V_state_sv {
		set {
			V_state = value;
			
			if (value == -1) {
				Obj_root.GetComponent<SeqSystem_Scr>().SeqSignal(4);
			}
		}
	}
	
	void Awake() {
		Obj_root = GameObject.Find("UI Root");
	}
	
	void Start () {
	}
	
	void Update () {
		if (V_load_Step > 0) {
			V_load_Step --;
			
			if (V_load_Step == 0) {
				if (PlayerPrefs.HasKey(Str_save_last)) {
					LoadPreset(PlayerPrefs.GetInt(Str_save_last));
				}
				else {
					LoadPreset(0);
				}
			}	
		}
		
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
				Obj_panel.GetComponent<UIWidget>().alpha = 0f;
				V_state = 0;
			}
		}
			
	}

	//Actions
	
	void OnPress(bool pressed) {
		if (pressed) {
			if (V_state == 0 && Obj_panel != null) {
				V_state = 1;
				Obj_root.GetComponent<SeqSystem_Scr>().SeqSignal(3);
				
				Obj_spisok.GetComponent<SeqSpisok_Scr>().ClearSpisok();
				Obj_spisok.GetComponent<SeqSpisok_Scr>().Obj_setter = this.gameObject;
				
				//Get Presets
				bool doCont = true;
				// Builds the list rows. A built-in preset shows its saved name, or else its own
				// label. A slot past the built-ins shows its saved name if it is marked saved. The
				// first slot that is neither shows "Empty", and the loop stops at the second. For
				// example, 5 built-ins and a saved slot 5 give rows 0 to 5 plus an "Empty" row 6.
				for (int a = 0; a < Obj_spisok.GetComponent<SeqSpisok_Scr>().Str_names.Length; a ++) {
					string Str = Localization.Get("Empty");
					
					if (a < Obj_presets.Length && Obj_presets[a] != null) {
						string Str_2 = string.Empty;
						if (PlayerPrefs.HasKey(Str_save_name + "_" + a.ToString())) {
							Str_2 = PlayerPrefs.GetString(Str_save_name + "_" + a.ToString());
						}
						
						if (Str_2.Length > 0) {
							Str = Str_2;
						}
						else {
							Str = Obj_presets[a].GetComponent<UILabel>().text;
						}
					}
					else if (PlayerPrefs.HasKey(Str_save_isSave + "_" + a.ToString()) && PlayerPrefs.GetInt(Str_save_isSave + "_" + a.ToString()) == 1) {
						Str = PlayerPrefs.GetString(Str_save_name + "_" + a.ToString());
					}
					else if (doCont) {
						doCont = false;
					}
					else {
						break;
					}
					
					Debug.Log(Str);
					Obj_spisok.GetComponent<SeqSpisok_Scr>().Str_names[a] = Str;
					
					// Row 0's text also becomes the list's main label.
					if (a == 0) {
						Obj_spisok.GetComponent<SeqSpisok_Scr>().Obj_main_label.GetComponent<UILabel>().text = Str;
					}
				}
				Obj_spisok.GetComponent<SeqSpisok_Scr>().Obj_setter = this.gameObject;
				Obj_spisok.GetComponent<SeqSpisok_Scr>().Prefab_element = Obj_prefab;
				Obj_spisok.GetComponent<SeqSpisok_Scr>().InitSpisok(0f, 0f);
			}
		}
	}
	
	public void NewName (int Num, string Name) {
		PlayerPrefs.SetString(Str_save_name + "_" + Num.ToString(), Name);
		
		// The button label is refreshed only when the current preset is renamed. An empty saved
		// name falls back to the built-in label, or to "Empty" past the built-ins.
		if (Num == V_cur_preset) {
			string Str = "_" + Num.ToString();
			if (PlayerPrefs.HasKey(Str_save_name + Str) && PlayerPrefs.GetString(Str_save_name + Str).Length > 0) {
				transform.GetChild(0).GetComponent<UILabel>().text = PlayerPrefs.GetString(Str_save_name + Str);
			}
			else {
				transform.GetChild(0).GetComponent<UILabel>().text = Num < Obj_presets.Length ? Obj_presets[Num].GetComponent<UILabel>().text : Localization.Get("Empty");
			}
		}
	}
	
	/// <summary>
	/// Name is cut after its first space, so "3 Techno" becomes "Techno". Then the method writes
	/// the name, the isSave flag, the BPM, each pad's sound number and 16 encoded step strings per
	/// pad.
	/// </summary>
	public void SavePreset(int Num, string Name) {
		if (Num >= 0) {
			int d = 0;
			
			while (Name[d] != ' ') {
				d ++;
			}
			d ++;
			
			string Str_res = string.Empty;
			while (d < Name.Length) {
				Str_res += Name[d];
				d ++;
			}
			
			Name = Str_res;
			
			NewName(Num, Name);

			string Str = "_" + Num.ToString();
			PlayerPrefs.SetString(Str_save_name + Str, Name);
			Debug.Log(Str_save_name + Str);
			Debug.Log(PlayerPrefs.GetString(Str_save_name + Str));
			
			PlayerPrefs.SetInt(Str_save_isSave + Str, 1);
			PlayerPrefs.SetInt(Str_save_isSave + Str + "BPM", Obj_root.GetComponent<SeqSystem_Scr>().V_BPM_sv);
			
			for (int a = 0; a < Obj_root.GetComponent<SeqSystem_Scr>().V_snds.Length; a ++) {
				//Snds
				PlayerPrefs.SetInt(Str_save_m + Str + "_" + a.ToString(), Obj_root.GetComponent<SeqSystem_Scr>().V_snds[a]);
				for (int b = 0; b < 16; b++) {
					PlayerPrefs.SetString (Str_save_mm + Str + "_" + a.ToString() + "_" + b.ToString(), Obj_root.GetComponent<SeqSystem_Scr>().SaveCodding(a, b));
				}
			}
			
			Debug.Log("All Saved");
		}
	}
	
	/// <summary>
	/// Records Num as both current and last used. It then sets the BPM field through ParButtonBPM's
	/// SeqBPMinput_Scr, using 120 when none is stored. Finally it restores the pads from
	/// PlayerPrefs if the preset is saved, or through InitPreset if not.
	/// </summary>
	public void LoadPreset(int Num) {
		if (Num >= 0) {
			V_cur_preset = Num;
			PlayerPrefs.SetInt(Str_save_last, Num);
			string Str = "_" + Num.ToString();
			
			int x;
			if (PlayerPrefs.HasKey(Str_save_isSave + Str + "BPM")) {
				x = PlayerPrefs.GetInt(Str_save_isSave + Str + "BPM");	
			}
			else {
				x = 120;	
			}
			
			GameObject.Find("ParButtonBPM").transform.FindChild("DopField").FindChild("Label").GetComponent<UILabel>().text = x.ToString ();
			GameObject.Find("ParButtonBPM").transform.FindChild("DopField").FindChild("Label").GetComponent<UILabel>().UpdateNGUIText();
			GameObject.Find("ParButtonBPM").transform.FindChild("DopField").GetComponent<SeqBPMinput_Scr>().SetBPM();
			
			// The per-pad reads mirror SavePreset's keys: V_snds comes from Str_save_m, and 16
			// LoadCodding strings per pad come from Str_save_mm.
			if (PlayerPrefs.GetInt(Str_save_isSave + Str) == 1) {
				if (PlayerPrefs.HasKey(Str_save_name + Str) && PlayerPrefs.GetString(Str_save_name + Str).Length > 0) {
					transform.GetChild(0).GetComponent<UILabel>().text = PlayerPrefs.GetString(Str_save_name + Str);
				}
				else {
					transform.GetChild(0).GetComponent<UILabel>().text = Num < Obj_presets.Length ? Obj_presets[Num].GetComponent<UILabel>().text : Localization.Get("Empty");
				}
				
				Debug.Log(transform.GetChild(0).GetComponent<UILabel>().text);
				
				for (int a = 0; a < Obj_root.GetComponent<SeqSystem_Scr>().V_snds.Length; a ++) {
					//Snds
					Obj_root.GetComponent<SeqSystem_Scr>().V_snds[a] = PlayerPrefs.GetInt(Str_save_m + Str + "_" + a.ToString());
			
					for (int b = 0; b < 16; b++) {
						Obj_root.GetComponent<SeqSystem_Scr>().LoadCodding (PlayerPrefs.GetString (Str_save_mm + Str + "_" + a.ToString() + "_" + b.ToString()), a, b);	
					}
				}
			}
			else {
				InitPreset(Num);
			}
			
			Debug.Log("All Loaded");
		}
	}
	
	public void InitPreset(int Num) {
		// A built-in preset sets each pad's sound from its V_snd and resets all 16 steps with
		// LoadDef. A number past the built-ins leaves the pads and the label unchanged.
		if (Num < Obj_presets.Length) {
			transform.GetChild(0).GetComponent<UILabel>().text = Obj_presets[Num].GetComponent<UILabel>().text;
			Debug.Log(Obj_presets[Num].GetComponent<UILabel>().text);
			
			for (int a = 0; a < Obj_root.GetComponent<SeqSystem_Scr>().V_snds.Length; a ++) {
				//Snds
				Obj_root.GetComponent<SeqSystem_Scr>().V_snds[a] = Obj_presets[Num].GetComponent<SeqPreset_Scr>().V_snd[a];
				
				for (int b = 0; b < 16; b++) {	
					Obj_root.GetComponent<SeqSystem_Scr>().LoadDef(a, b);
				}
			}
		}
	}
	
	public void CancelPreset () {
		V_state_sv = -1;
	}
}
