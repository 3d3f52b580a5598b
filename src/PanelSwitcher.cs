/*
 * Shows one panel at a time and marks the active tab's texture. Pressing moves this button's panel
 * to the origin and activates it, then sends UnPress to every other object tagged "mainbuttons",
 * which moves their panels to y=1000 and deactivates them. Update picks the on or off texture from
 * the panel's height, below 10 counting as shown, and FixedUpdate applies the pending choice.
 */
using UnityEngine;

public class PanelSwitcher : MonoBehaviour {

	public GameObject Obj_panel;
	public bool isStart=false;

	public Texture Tex_on;
	
	Texture Tex_off;
	Texture Tex_new;

	public GameObject Obj_drag;
	public GameObject Obj_alpha;

	void Awake(){
		if (isStart){OnPress(true);}
		// Only Tex_on is set in the inspector, so the texture at startup is kept as the off
		// texture.
		Tex_off=GetComponent<UITexture>().mainTexture;
	}


	void Update () {
		if (Obj_panel!=null){
			if (Obj_panel.transform.localPosition.y < 10){
				if (GetComponent<UITexture>().mainTexture!=Tex_on){
					Tex_new=Tex_on;
				}
			}else{
				if (GetComponent<UITexture>().mainTexture!=Tex_off){
					Tex_new=Tex_off;
				}
			}
		}
	}

	void FixedUpdate(){
		if (Tex_new!=null){
			GetComponent<UITexture>().mainTexture=Tex_new;
			Tex_new=null;
		}
	}

	void OnPress(bool pressed) {
		if (pressed == true){
			if (Obj_panel!=null){
				Obj_panel.SetActive(true);
				Obj_panel.transform.localPosition=new Vector3(0,0,0);
				if (Obj_drag!=null){
					Obj_drag.GetComponent<SeqSpisok_Scr>().V_up_step=2;
				}
				if (Obj_alpha!=null){
					Obj_alpha.GetComponent<FXSquer_Scr>().V_alpha_step=1;
				}
			}
		
			// Each object with this tag must carry a PanelSwitcher, because the GetComponent
			// result is used without a check.
			GameObject[] Btns=GameObject.FindGameObjectsWithTag("mainbuttons");
			foreach(GameObject obj in Btns){
				if (obj!=gameObject){
					obj.GetComponent<PanelSwitcher>().UnPress();
				}
			}
		}
	}
	public void UnPress () {
		if (Obj_panel!=null){
			Obj_panel.transform.localPosition=new Vector3(0,1000,0);
			Obj_panel.SetActive(false);
		}
	}
}
