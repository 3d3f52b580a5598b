/*
 * A play button inside a row. A tap asks the parent row to play its sound and shows Tex_on for 10
 * frames; the swap itself is done in FixedUpdate.
 */
using UnityEngine;

public class SeqSpisokPlaySnd_Scr : MonoBehaviour {
	public Texture Tex_on;
	Texture Tex_off;
	Texture Tex_new = null;
	
	int V_stepper = 0;
	
	void Awake () {
		Tex_off = GetComponent<UITexture>().mainTexture;
	}

	void Update () {
		if (V_stepper >= 0) {
			V_stepper --;
		}
		
		if (V_stepper == 0) {
			Tex_new = Tex_off;
		}
	}
	
	void FixedUpdate () {
		if (Tex_new != null) {
			GetComponent<UITexture>().mainTexture = Tex_new;
			Tex_new = null;
		}
	}

	//Actions
	void OnPressDrag (bool pressed) {
		if (pressed) {
			transform.parent.gameObject.SendMessage("PlaySnd", SendMessageOptions.DontRequireReceiver);
			V_stepper = 10;
			Tex_new = Tex_on;
		}
	}
}
