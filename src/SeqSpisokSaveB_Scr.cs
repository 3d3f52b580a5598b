/*
 * A list button that acts as load, cancel or save depending on isLoad and isCancel. It addresses
 * whichever object last set itself as the list's Obj_setter. Unless it is the cancel button, it
 * shows its disabled textures while no entry is chosen. A press lights it for 10 frames, and
 * texture swaps for itself and Obj_tex are applied together in FixedUpdate.
 */
using UnityEngine;

public class SeqSpisokSaveB_Scr : MonoBehaviour {
	public GameObject Obj_spisok;
	GameObject Obj_setter = null;
	public bool isLoad = false;
	public bool isCancel = false;
	
	public Texture Tex_on;
	public Texture Tex_dis;
	Texture Tex_off;
	Texture Tex_new = null;

	public Texture Tex_on_o;
	public Texture Tex_dis_o;
	Texture Tex_off_o;
	Texture Tex_new_o = null;
	public GameObject Obj_tex;
	
	int V_stepper = -1;
	
	void Awake () {
		Tex_off = GetComponent<UITexture>().mainTexture;
		
		Tex_off_o = Obj_tex.GetComponent<UITexture>().mainTexture;
	}
	
	void FixedUpdate () {
		if (Tex_new != null) {
			GetComponent<UITexture>().mainTexture = Tex_new;
			
			Obj_tex.GetComponent<UITexture>().mainTexture = Tex_new_o;
			
			Tex_new = Tex_new_o = null;
		}
	}
	
	void Update () {
		if (V_stepper >= 0) {
			V_stepper --;
		}
		
		if ((Obj_spisok.GetComponent<SeqSpisok_Scr>().V_choosen_sv >= 0) || isCancel) {
			if (V_stepper == 0) {
				Tex_new = Tex_off;
				Tex_new_o = Tex_off_o;
			}
		}
		else {
			Tex_new = Tex_dis;
			Tex_new_o = Tex_dis_o;
			// A V_stepper of 1 brings back the normal textures on the next frame once an entry is
			// chosen.
			V_stepper = 1;
		}
	}
	
	void Start () {
		Obj_setter = Obj_spisok.GetComponent<SeqSpisok_Scr>().Obj_setter;
	}
	//Actions
	void OnPress(bool pressed) {
		if (pressed) {
			if ((Obj_spisok.GetComponent<SeqSpisok_Scr>().V_choosen_sv >= 0) || isCancel) {
				// The setter is read again at press time because pads and the preset button each
				// take over Obj_setter when they open the list.
				Obj_setter = Obj_spisok.GetComponent<SeqSpisok_Scr>().Obj_setter;
				
				if (isLoad) {
					Obj_setter.SendMessage("LoadPreset", Obj_spisok.GetComponent<SeqSpisok_Scr>().V_choosen_sv, SendMessageOptions.DontRequireReceiver);
					Obj_setter.SendMessage("CancelPreset", SendMessageOptions.DontRequireReceiver);
				}
				else if (isCancel) {
					Obj_setter.SendMessage("CancelPreset", SendMessageOptions.DontRequireReceiver);
				}
				else {
					// Saving uses the list's main label as the name, and SavePreset drops its text
					// up to the first space. Then the label tween fades it out while moving it up
					// 80 units over 2 seconds.
					Obj_setter.GetComponent<SeqPresetSetter_Scr>().SavePreset(Obj_spisok.GetComponent<SeqSpisok_Scr>().V_choosen_sv, 
						Obj_spisok.GetComponent<SeqSpisok_Scr>().Obj_main_label.GetComponent<UILabel>().text);

					transform.FindChild("label").GetComponent<TweenAlpha>().from = 1f;
					transform.FindChild("label").GetComponent<TweenAlpha>().to = 0f;
					transform.FindChild("label").GetComponent<TweenAlpha>().duration = 2f;
					transform.FindChild("label").GetComponent<TweenAlpha>().ResetToBeginning();
					transform.FindChild("label").GetComponent<TweenAlpha>().Play();
					
					transform.FindChild("label").GetComponent<TweenPosition>().from = new Vector3(0, 0, 0);
					transform.FindChild("label").GetComponent<TweenPosition>().to = new Vector3(0, 80, 0);
					transform.FindChild("label").GetComponent<TweenPosition>().duration = 2f;
					transform.FindChild("label").GetComponent<TweenPosition>().ResetToBeginning();
					transform.FindChild("label").GetComponent<TweenPosition>().Play();
				}
				
				Tex_new = Tex_on;
				Tex_new_o = Tex_on_o;
				V_stepper = 10;
			}
		}
	}
}
