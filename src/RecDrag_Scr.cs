/*
 * Turns pointer drags on a list item into scrolling of an ancestor list, and short, nearly still
 * presses into taps. While pressed, Update converts the pointer to world units scaled by 360 and
 * sends each vertical change to the ancestor as "Move". On release, a press shorter than 0.5 s
 * with less than 5 units of total vertical travel sends "OnPressDrag" to this object and,
 * optionally, "OnPress" to each child.
 */
using UnityEngine;

public class RecDrag_Scr : MonoBehaviour {

	public int V_obj_depth=0;
	public GameObject Obj_spisok_sv{
		get{return Obj_spisok;}
	}
	GameObject Obj_spisok;
	public bool isPressChild=false;


	bool isPressed=false;

	float V_old_y;
	float V_all_div_y;
	float V_drag_time;



	Vector2 Pos;

	void Awake(){
		// Lets touches drive Input.mousePosition and GetMouseButton, which are read below.
		Input.simulateMouseWithTouches=true;
	}

	void Start () {
		// The target is the grandparent, raised one level per V_obj_depth, so a depth of 1 gives
		// the great-grandparent.
		Obj_spisok=transform.parent.parent.gameObject;
		if (V_obj_depth>0){
			for (int i=0;i<V_obj_depth;i++){
				Obj_spisok=Obj_spisok.transform.parent.gameObject;
			}
		}
	}

	void Update () {
		if (isPressed==true){
			Pos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			Pos = Camera.main.ScreenToWorldPoint(Pos);
			Pos = new Vector3(Pos.x*360,Pos.y*360,0);

			if (Pos.y!=V_old_y){
				Debug.Log(Pos.y-V_old_y);
				Obj_spisok.SendMessage("Move",Pos.y-V_old_y,SendMessageOptions.DontRequireReceiver);
				// Travel adds up as absolute values, so moving +3 and then -3 totals 6 and is not
				// a tap.
				V_all_div_y+=Mathf.Abs(V_old_y-Pos.y);
				V_old_y=Pos.y;
			}
		}
		// Also ends the press once no mouse button is held and no touch remains.
		if (isPressed==true && !Input.GetMouseButton(0) && !Input.GetMouseButton(1) && !Input.GetMouseButton(2) && Input.touchCount==0){
			OnPress(false);
		}
	}

	void OnPress(bool pressed) {
		isPressed=pressed;
		if (pressed == true){
			Pos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			Pos = Camera.main.ScreenToWorldPoint(Pos);
			Pos = new Vector3(Pos.x*360,Pos.y*360,0);
			V_old_y=Pos.y;
			V_all_div_y=0;
			V_drag_time=Time.time;

		}else{

			if (Time.time-V_drag_time<0.5f && V_all_div_y<5) {
				gameObject.SendMessage("OnPressDrag",true,SendMessageOptions.DontRequireReceiver);
				if (isPressChild==true){
					for (int i=0;i<transform.childCount;i++){
						transform.GetChild(i).gameObject.SendMessage("OnPress",true,SendMessageOptions.DontRequireReceiver);
					}
				}
			}

		}
	}

}
