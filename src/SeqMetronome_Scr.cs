/*
 * A toggle button that, while on, cycles through the Tex_on textures and plays its AudioSource
 * whenever the sequencer's step changes; presses and ticks only queue a texture in Tex_new, which
 * FixedUpdate applies and then clears.
 */
using UnityEngine;

public class SeqMetronome_Scr : MonoBehaviour {

	public Texture[] Tex_on = new Texture[2];
	
	Texture Tex_off;
	Texture Tex_new;
	
	int V_cur_pos;
	
	bool isActive;
	/// <summary>
	/// -1 while off; otherwise the last step seen, so any change counts as a tick, including a drop
	/// to -1 when the sequencer stops.
	/// </summary>
	int V_last_seq_pos = -1;
	
	GameObject Obj_root;
	
	
	
	void Awake () {
		Obj_root = GameObject.Find("UI Root");
		Tex_off = this.GetComponent<UITexture>().mainTexture;
	}
	
	void FixedUpdate () {
		if (isActive && V_last_seq_pos != Obj_root.GetComponent<SeqSystem_Scr>().V_step_sv){
			MetronomeTick();
		}
		
		if (Tex_new != null){
			this.GetComponent<UITexture>().mainTexture = Tex_new;
			Tex_new = null;
		}
	}
	
	void OnPress (bool pressed){
        if (pressed){
			isActive = !isActive;
			if (isActive){
				V_cur_pos = 0;
				Tex_new = Tex_on[0];
				V_last_seq_pos = Obj_root.GetComponent<SeqSystem_Scr>().V_step_sv;
			}else{
				Tex_new = Tex_off;
				V_last_seq_pos = -1;
			}
		}
    }
	
	void MetronomeTick(){
		V_cur_pos++;
		if (V_cur_pos == Tex_on.Length){
			V_cur_pos = 0;
		}
		Tex_new = Tex_on[V_cur_pos];
		V_last_seq_pos = Obj_root.GetComponent<SeqSystem_Scr>().V_step_sv;
		if (this.GetComponent<AudioSource>().clip != null){
			this.GetComponent<AudioSource>().Play();
		}
	}

}
