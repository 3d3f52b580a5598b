/*
 * Drives a draggable pad that edits one of three stored two-dimensional settings on the sequencer
 * component of the UI root. While pressed, it fades in a companion widget and each frame writes
 * its own position, scaled by half the parent's size, into the vector that V_type selects. When
 * released, it fades that widget out and moves itself to the stored vector, so changes made
 * elsewhere show up. OnPress sets the flag that picks between these branches.
 */
using UnityEngine;

public class FXSquer_Scr : MonoBehaviour {

	bool isPressed = false;
	public int V_type = 0;
	public GameObject Obj_fx;
	GameObject Obj_root;

	[HideInInspector]
	public int V_alpha_step = 0;

	// Use this for initialization
	void Awake () {
		if (Obj_fx != null){
			Obj_fx.GetComponent<UIWidget>().alpha = 0;
		}
		Obj_root = GameObject.Find("UI Root");
	}
	
	// Update is called once per frame
	void Update () {
		// This is a countdown set from outside, and when it reaches zero the widget's alpha
		// toggles between 1 and 0.99.
		if (V_alpha_step > 0){
			V_alpha_step--;
			if (V_alpha_step == 0){
				if (GetComponent<UIWidget>().alpha == 1){
					GetComponent<UIWidget>().alpha = 0.99f;
				}
				else{
					GetComponent<UIWidget>().alpha = 1;
				}
			}
		}

		if (isPressed){
			if (Obj_fx != null){
				if (Obj_fx.GetComponent<UIWidget>().alpha < 1){
					// At 0.05 per frame, a full fade in or out takes about 20 frames.
					Obj_fx.GetComponent<UIWidget>().alpha += 0.05f;
				}

				if (V_type == 0){
					// Local position is divided by half the parent's size, so x 100 in a 400-wide
					// parent stores 0.5.
					Vector2 Pos_base = new Vector2(transform.localPosition.x * 2.0f / transform.parent.GetComponent<UIWidget>().width,
					                               transform.localPosition.y * 2.0f / transform.parent.GetComponent<UIWidget>().height);
					Obj_root.GetComponent<SeqSystem_Scr>().V_FX_reverb_sv = Pos_base;
				}
				else if (V_type == 1){
					Vector2 Pos_base = new Vector2(transform.localPosition.x * 2.0f / transform.parent.GetComponent<UIWidget>().width,
					                               transform.localPosition.y * 2.0f / transform.parent.GetComponent<UIWidget>().height);
					Obj_root.GetComponent<SeqSystem_Scr>().V_FX_delay_sv = Pos_base;
				}
				else if (V_type == 2){
					Vector2 Pos_base = new Vector2(transform.localPosition.x * 2.0f / transform.parent.GetComponent<UIWidget>().width,
					                               transform.localPosition.y * 2.0f / transform.parent.GetComponent<UIWidget>().height);
					Obj_root.GetComponent<SeqSystem_Scr>().V_FX_filter_sv = Pos_base;
				}

			}
		}
		else{
			if (Obj_fx != null){
				if (Obj_fx.GetComponent<UIWidget>().alpha > 0){
					Obj_fx.GetComponent<UIWidget>().alpha -= 0.05f;
				}

				if (V_type == 0){
					Vector2 Pos_base = Obj_root.GetComponent<SeqSystem_Scr>().V_FX_reverb_sv;
					// This is the inverse of the press mapping: a stored 0.5 in a 400-wide parent
					// puts x at 100.
					transform.localPosition = new Vector3(Pos_base.x * transform.parent.GetComponent<UIWidget>().width * 0.5f, Pos_base.y * transform.parent.GetComponent<UIWidget>().height * 0.5f, 0);
				}
				else if (V_type == 1){
					Vector2 Pos_base = Obj_root.GetComponent<SeqSystem_Scr>().V_FX_delay_sv;
					transform.localPosition = new Vector3(Pos_base.x * transform.parent.GetComponent<UIWidget>().width * 0.5f, Pos_base.y * transform.parent.GetComponent<UIWidget>().height * 0.5f, 0);
				}
				else if (V_type == 2){
					Vector2 Pos_base = Obj_root.GetComponent<SeqSystem_Scr>().V_FX_filter_sv;
					transform.localPosition = new Vector3(Pos_base.x * transform.parent.GetComponent<UIWidget>().width * 0.5f, Pos_base.y * transform.parent.GetComponent<UIWidget>().height * 0.5f, 0);
				}
			}
		}

	}

	void OnPress(bool pressed){
		if (pressed){
			isPressed = true;
		}
		else{
			isPressed = false;
		}
	}

}
