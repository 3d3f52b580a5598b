/*
 * Builds a scrollable list of saved samples, with one prefab row for each consecutive
 * SavedSampleName_ key starting at 0. The rows sit under an Anchor child, and the Anchor's local y
 * is the scroll offset. Move shifts the Anchor by a delta clamped to the range 0 to V_max_slide.
 * V_up_step counts frames down and calls Move(1) when it reaches zero. DeleteElement closes the
 * gap left by a removed index and then rebinds or destroys rows.
 */
using UnityEngine;

public class RecPanel_Scr : MonoBehaviour {

	GameObject Anchor;

	public GameObject Prefab_element;
	[HideInInspector]public GameObject[] Obj_elements=new GameObject[1];


	float V_cur_slide;
	float V_max_slide;

	[HideInInspector]public int V_up_step=0;

	void Update () {
		if (V_up_step>0){
			V_up_step--;
			if (V_up_step==0){Move(1);}
		}
	}

	void Start () {
		InitSpisok();
	}

	void DeleteElement(int Num){
		Debug.Log("Delete_ "+Num);
		// Copies each later name and path down one slot until the next index is missing, then
		// deletes the last name; with names 0 to 3 and Num 1, slots 1 and 2 take 2 and 3, and name
		// 3 is removed.
		for (int i=Num;i<1000;i++){
			if (PlayerPrefs.HasKey("SavedSampleName_"+(i+1).ToString())==false){
				PlayerPrefs.DeleteKey("SavedSampleName_"+i.ToString());
				break;
			}else{
				PlayerPrefs.SetString("SavedSampleName_"+i.ToString(),PlayerPrefs.GetString("SavedSampleName_"+(i+1).ToString()));
				PlayerPrefs.SetString("SavedSamplePath_"+i.ToString(),PlayerPrefs.GetString("SavedSamplePath_"+(i+1).ToString()));
			}
		}
		int V_cnt=0;
		// Rows keep their places: rows whose index still has a name are rebound through SetNum,
		// and the first row without one is destroyed.
		for (int i=0;i<Obj_elements.Length;i++){
			if (PlayerPrefs.HasKey("SavedSampleName_"+i.ToString())==false){
				Destroy(Obj_elements[i]);
				V_cnt=i;
				break;
			}else{
				Obj_elements[i].SendMessage("SetNum",i,SendMessageOptions.DontRequireReceiver);
			}
		}
		Debug.Log("Delete_fin_ "+V_cnt);
	}


	public void Move(float Div) {
		float V_new_y=Anchor.transform.localPosition.y;
		V_new_y+=Div;
		// With V_max_slide 215 and the anchor at 210, Move(10) stops at 215.
		if (V_new_y<0){V_new_y=0;}
		if (V_new_y>V_max_slide){V_new_y=V_max_slide;}
		Anchor.transform.localPosition=new Vector3(0,V_new_y,0);
		Debug.Log("Sdvinul "+Div);
	}

	public void ClearSpisok() {
		
		if (transform.childCount!=0){
			foreach(Transform element in Anchor.transform){
				Destroy(element.gameObject);
			}
		}
	}

	public void InitSpisok (float V_anch_x=0,float V_anch_y=0) {
		// The first call creates the Anchor; later calls clear its rows instead.
		if (transform.childCount==0){
			Anchor=new GameObject();
			Anchor.transform.parent=transform;
			Anchor.transform.localPosition=new Vector3(0,0,0);
			Anchor.transform.localScale=new Vector3(1,1,1);
		}else{
			foreach(Transform element in Anchor.transform){
				Destroy(element.gameObject);
			}
		}

		int Count=0;
		// Counting stops at the first missing index, so a gap hides every sample after it.
		while (PlayerPrefs.HasKey("SavedSampleName_"+Count.ToString())==true){
			Count++;
		}
		System.Array.Resize(ref Obj_elements,Count);

		if (Count>0){
			for (int i=0;i<Obj_elements.Length;i++){
				GameObject obj=Instantiate(Prefab_element) as GameObject;
				obj.transform.parent=Anchor.transform;
				obj.transform.localScale=new Vector3(1,1,1);
				// With V_anch_y 0, a panel height of 400 and a row height of 100, row 0 lands at
				// y=200 and row 1 at y=100.
				obj.transform.localPosition=new Vector3(V_anch_x,V_anch_y-50+GetComponent<UIPanel>().height*0.5f-obj.GetComponent<UIWidget>().height*(i-0.5f),0);
				obj.SendMessage("SetNum",i,SendMessageOptions.DontRequireReceiver);
				Obj_elements[i]=obj;
			}
			// The scroll limit is the total row height plus 15, minus the panel height, floored at
			// 0; 6 rows of 100 in a 400 panel give 215.
			V_max_slide=15f+Obj_elements[0].GetComponent<UIWidget>().height*Count-GetComponent<UIPanel>().height;
			if (V_max_slide<=0){V_max_slide=0;}
		}
		Anchor.transform.localPosition=new Vector3(0,0,0);
		// With more than 10 samples, index 0 is removed.
		if (Obj_elements.Length>10){
			DeleteElement(0);
		}
	}

}
