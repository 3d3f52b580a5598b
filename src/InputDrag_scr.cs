/*
 * Turns an NGUI UIInput into a field edited in place. A press opens it and remembers the current
 * label text. A later click, touch or Return closes it and passes the text on, while Escape first
 * restores the remembered text. Saving sends the element's number and the text to
 * SeqPresetSetter_Scr.NewName for storage, and to SeqSpisok_Scr.Choose as the chosen entry.
 */
using UnityEngine;

public class InputDrag_scr : MonoBehaviour {
	bool isActive = false;
	string Str_name = null;

	public GameObject Obj_element;
	public GameObject Obj_spisok;
	public GameObject Obj_setter;
	
	int V_step = 0;

	/// <summary>
	/// Any reference left unset in the Inspector is filled from the scene. The element is this
	/// object's grandparent, and the setter is the first child of "ParButtonSTYLE".
	/// </summary>
	void Start() {
		if (Obj_element == null) {
			Obj_element = transform.parent.parent.gameObject;
		}
		if (Obj_setter == null) {
			Obj_setter = GameObject.Find("ParButtonSTYLE").transform.GetChild(0).gameObject;	
		}
		if (Obj_spisok == null) {
			Obj_spisok = GameObject.Find("SpisokPanel");	
		}
	}

	void Update () {
		if (isActive) {
			if (Input.GetKeyDown("return") || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2) || Input.touchCount != 0) {
				// A new click ends editing. V_step keeps the press that opened the field from closing
				// it straight away: 2 frames, and 30 on platforms other than the Windows/macOS editor
				// or player, where a touch still held counts.
				if (V_step <= 1) {
					CloseEditor();
					SaveRes();
				}
			}
		}
		
		if (isActive && Input.GetKeyDown(KeyCode.Escape)) {
			CloseEditor();
			// Escape puts back the text taken in OnPress, so SaveRes stores the old name again.
			gameObject.GetComponent<UIInput>().label.text = Str_name;
			SaveRes();
		}
		
		if (V_step > 0) {
			V_step --;
		}
	}
	
	void OnPress(bool pressed) {
		if (pressed) {
			if (!isActive) {
				isActive = true;
			}
			
			gameObject.GetComponent<UIInput>().validation = UIInput.Validation.Name;
			Str_name = gameObject.GetComponent<UIInput>().label.text;

			gameObject.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
			
			V_step = 2;
			if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.OSXPlayer) {
				V_step = 30;
			}
		}
	}

	public void CloseEditor () {
		isActive = false;
		gameObject.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
	}

	public void SaveRes () {
		// An empty label is stored and shown as "Empty" rather than as an empty name.
		if (gameObject.GetComponent<UIInput>().label.text.Length <= 0) {
			gameObject.GetComponent<UIInput>().label.text = "Empty";
		}
		
		string res = gameObject.GetComponent<UIInput>().label.text;
		int x = Obj_element.GetComponent<SeqSpisokElement_Scr>().V_num_sv;
		
		if (Obj_element != null) {
			if (Obj_setter != null) {
				Obj_setter.GetComponent<SeqPresetSetter_Scr>().NewName(x, res);
				Debug.Log("Saved");
			}
			
			if (Obj_spisok != null) {
				Obj_spisok.GetComponent<SeqSpisok_Scr>().Choose(res, x);
				Debug.Log("Setted");
			}
		}
	}
}
