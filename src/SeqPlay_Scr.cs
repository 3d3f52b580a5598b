/*
 * A play button that toggles the sequencer: turning on shows Tex_on and sends signal 0, and
 * turning off restores the starting texture and sends signal 1 when isPause is set or 2 otherwise.
 * The texture swap is queued and applied in FixedUpdate.
 */
using UnityEngine;



public class SeqPlay_Scr : MonoBehaviour {
	
	public Texture Tex_on;
	Texture Tex_off;
	Texture Tex_new;
	
	public bool isActive;
	
	public GameObject bkg;
	
	public bool isPause;
	
	GameObject Obj_root;
	
	
	void Awake () {
		Obj_root = GameObject.Find("UI Root");
		Tex_off = this.GetComponent<UITexture>().mainTexture;
	}
	
	void Start () {
	}
	
	void FixedUpdate () {
		if (Tex_new != null){
			this.GetComponent<UITexture>().mainTexture = Tex_new;
			Tex_new = null;
		}
	}
	
	public void OnPress (bool pressed){
        if (pressed){
			
			if (bkg.GetComponent<TextureAnchorerScr>().forCustom){
				bkg.GetComponent<TextureAnchorerScr>().forCustom = false;
			}
			
			isActive = !isActive;
			Debug.Log("Active: "+isActive.ToString());
			
			if (isActive){
				Tex_new = Tex_on;
				
				Obj_root.GetComponent<SeqSystem_Scr>().SeqSignal(0);
			}else{
				Tex_new = Tex_off;
				
				// Both signals stop timing and reset the step to -1; signal 1 also switches the
				// tagged lamps off.
				if (isPause){
					Obj_root.GetComponent<SeqSystem_Scr>().SeqSignal(1);
				}else{
					Obj_root.GetComponent<SeqSystem_Scr>().SeqSignal(2);
				}
			}
		}
    }

	
}
