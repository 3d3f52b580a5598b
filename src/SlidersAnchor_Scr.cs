/*
 * Creates one SeqSlider_Scr slider per sequencer position, spaced evenly across this widget, and
 * gives slider i position i. V_type_on tells the sliders which parameter they edit, and SetNum,
 * which SendMessage can reach by name, stores an index in V_cur_on.
 */
using UnityEngine;

public class SlidersAnchor_Scr : MonoBehaviour {

	public GameObject Prefab_slider;
	int V_Max_num;
	
	[HideInInspector]
	public int V_type_on;
	
	GameObject Obj_root;
	
	GameObject[] Obj_slider = new GameObject[2];

	[HideInInspector]
	public int V_cur_on = -1;

	void Awake () {
		Obj_root = GameObject.Find("UI Root");
		V_Max_num = Obj_root.GetComponent<SeqSystem_Scr>().GetMaxIn(true);
		System.Array.Resize<GameObject>(ref Obj_slider, V_Max_num);
		
		for (int i = 0; i < V_Max_num; i++){
			GameObject NewSlider = (GameObject)GameObject.Instantiate(Prefab_slider);
			NewSlider.transform.parent = this.transform;
			NewSlider.transform.localPosition = new Vector3(this.GetComponent<UIWidget>().width*((i+0.5f)/V_Max_num-0.5f),0.0f,0.0f);
			NewSlider.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			 
			NewSlider.GetComponent<SeqSlider_Scr>().V_y_sv = i;
				
			Obj_slider[i] = NewSlider;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void SetNum (int Num){
		V_cur_on = Num;
	}
}
