/*
 * Lets a list row both scroll and act as a button. While it is pressed, vertical pointer movement
 * in world units times 360 goes to the list's Move. A release within 0.5 seconds, after less than
 * 5 units of total movement, counts as a tap. A tap sends OnPressDrag to this object and, if
 * isPressChild is set, OnPress to each child.
 */
using UnityEngine;

public class SeqSpisokDrag_Scr : MonoBehaviour {
	GameObject Obj_spisok = null;
	bool isPressed = false;
	float V_old_y = 0f;
	float V_all_div_y = 0f;
	float V_drag_time = 0f;
	public int V_obj_depth = 0; //How far we are TO ROOT
	public bool isPressChild = false;
	Vector2 Pos;

	public GameObject Obj_spisok_sv {
		get {return Obj_spisok;}
	}

	void Awake () {
		Input.simulateMouseWithTouches = true;	
	}

	/// <summary>
	/// The list is two levels above this object, plus V_obj_depth more.
	/// </summary>
	void Start () {
		Obj_spisok = transform.parent.parent.gameObject;
		if (V_obj_depth > 0) {
			for (int a = 0; a < V_obj_depth; a++) {
				Obj_spisok = Obj_spisok.transform.parent.gameObject;	
			}
		}
	}

	void Update () {
		if (isPressed) {
		
			Pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			Pos = Camera.main.ScreenToWorldPoint(Pos);
			Pos = new Vector3(Pos.x * 360f, Pos.y * 360f, 0);
			
			if (Pos.y != V_old_y) {
				Obj_spisok.GetComponent<SeqSpisok_Scr>().Move(Pos.y - V_old_y);
				V_all_div_y += Mathf.Abs(V_old_y - Pos.y);
				V_old_y = Pos.y;
			}
		}
		
		// The release is detected from no held buttons and no touches, so letting go outside the
		// object still ends the drag.
		if (isPressed && !Input.GetMouseButton(0) && !Input.GetMouseButton(1) && !Input.GetMouseButton(2) && Input.touchCount == 0) {
			OnPress(false);
			
		}
	}
	
	void OnPress(bool pressed) {
		isPressed = pressed;
		
		if (pressed) {
			
			Pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			Pos = Camera.main.ScreenToWorldPoint(Pos);
			Pos = new Vector3(Pos.x * 360f, Pos.y * 360f, 0);
			
			V_old_y = Pos.y;
			
			V_all_div_y = 0f;
			V_drag_time = Time.time;
		} else {
			if (Time.time - V_drag_time < 0.5f && V_all_div_y < 5f) {
				base.gameObject.SendMessage("OnPressDrag", true, SendMessageOptions.DontRequireReceiver);
				
				if (isPressChild) {
					for (int a = 0; a < transform.childCount; a ++) {
						transform.GetChild(a).gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			
		}
	}
}
