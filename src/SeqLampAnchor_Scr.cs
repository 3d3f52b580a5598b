/*
 * Builds one lamp per sequencer position and lights the lamp for the current step: Update stores
 * the step as pending each frame, and FixedUpdate switches the previous lamp off and the pending
 * one on.
 */
using UnityEngine;

public class SeqLampAnchor_Scr : MonoBehaviour {

	public GameObject Prefab_lamp;
	public Texture Tex_lamp_off;
	public Texture Tex_lamp_on;
	
	GameObject[] Obj_lamps = new GameObject[2];
	
	/// <summary>
	/// Index of the lit lamp and of the lamp waiting to be lit; -1 means none.
	/// </summary>
	int V_cur_on = -1;
	int V_cur_new = -1;
	
	int V_Max_num;
	
	GameObject Obj_root;
	
	
	
	void Awake () {
		Obj_root = GameObject.Find("UI Root");
		
		V_Max_num = Obj_root.GetComponent<SeqSystem_Scr>().GetMaxIn(true);
		System.Array.Resize<GameObject>(ref Obj_lamps, V_Max_num);
		
		for (int i = 0; i < V_Max_num; i++){
			GameObject NewLamp = (GameObject)GameObject.Instantiate(Prefab_lamp);
			NewLamp.transform.parent = this.transform;
			// Spreads the lamps evenly across the widget: with 16 lamps and width 320, lamp 0 sits
			// at x = -150 and lamp 15 at x = 150.
			NewLamp.transform.localPosition = new Vector3(this.GetComponent<UIWidget>().width*((i+0.5f)/V_Max_num-0.5f),0.0f,0.0f);
			NewLamp.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			NewLamp.GetComponent<UITexture>().mainTexture = Tex_lamp_off;
			
			NewLamp.GetComponent<UITexture>().width = Prefab_lamp.GetComponent<UITexture>().width;
			NewLamp.GetComponent<UITexture>().height = Prefab_lamp.GetComponent<UITexture>().height;
				
			Obj_lamps[i] = NewLamp;
		}
	}
	
	void FixedUpdate () {
		if (V_cur_new >= 0){
			if (V_cur_on >= 0){
				Obj_lamps[V_cur_on].GetComponent<UITexture>().mainTexture = Tex_lamp_off;
			}
			Obj_lamps[V_cur_new].GetComponent<UITexture>().mainTexture = Tex_lamp_on;
			V_cur_on = V_cur_new;
			V_cur_new = -1;
		}
	}
	
	void Update(){
		// A step of -1 leaves nothing pending, so the lamp lit last stays lit here.
		V_cur_new = Obj_root.GetComponent<SeqSystem_Scr>().V_step_sv;
		if (V_cur_new == V_cur_on){
			V_cur_new = -1;
		}
	}
	
}
