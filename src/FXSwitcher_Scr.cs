/*
 * A tab button that chooses which stored setting the shared pad edits. Pressing it writes its
 * V_seting into the pad's V_type, and each frame its child label shows the on colors when they
 * match and the off colors otherwise.
 */
using UnityEngine;

public class FXSwitcher_Scr : MonoBehaviour {

	public GameObject Obj_panel;
	public int V_seting = 0;
	public bool isStart = false;
	public Color Col_on;
	public Color Col_off;

	Color Col_on2;
	Color Col_off2;

	// Use this for initialization
	void Awake () {
		// The bottom gradient colors are each channel at 80% with alpha forced to 1.
		Col_on2 = new Vector4(Col_on.r * 0.8f, Col_on.g * 0.8f, Col_on.b * 0.8f, 1);
		Col_off2 = new Vector4(Col_off.r * 0.8f, Col_off.g * 0.8f, Col_off.b * 0.8f, 1);

		// A start button selects itself at once.
		if (isStart == true){
			OnPress(true);
		}
		else{
			transform.GetChild(0).GetComponent<UILabel>().gradientTop = Col_off;
			transform.GetChild(0).GetComponent<UILabel>().gradientBottom = Col_off2;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Obj_panel != null){
			if (Obj_panel.GetComponent<FXSquer_Scr>().V_type == V_seting){
				transform.GetChild(0).GetComponent<UILabel>().gradientTop = Col_on;
				transform.GetChild(0).GetComponent<UILabel>().gradientBottom = Col_on2;
			}
			else{
				transform.GetChild(0).GetComponent<UILabel>().gradientTop = Col_off;
				transform.GetChild(0).GetComponent<UILabel>().gradientBottom = Col_off2;
			}
		}
	}

	void OnPress(bool pressed){
		if (pressed){
			if (Obj_panel != null){
				Obj_panel.GetComponent<FXSquer_Scr>().V_type = V_seting;
			}
		}
	}
}
