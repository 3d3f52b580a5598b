/*
 * A scrollable list that builds one element per name in Str_names under a movable anchor, scrolls
 * by shifting that anchor and tracks one chosen entry. InitSpisok must run after the names are
 * filled, since Move uses the anchor and scroll limit it sets; Choose then updates the main label,
 * frames the choice with the optional Obj_Upper and Obj_downer, and passes the index to
 * Obj_settings.
 */
using UnityEngine;

public class SeqSpisok_Scr : MonoBehaviour {

	/// <summary>
	/// Frames left before a single Move(1); Update counts it down and scrolls once when it reaches
	/// zero.
	/// </summary>
	[HideInInspector]
	public int V_up_step;
	public GameObject Obj_Upper;
	public GameObject Obj_downer;
	public GameObject Obj_settings;
	public GameObject Obj_setter;
	public GameObject Prefab_element;
	float V_cur_slide;
	float V_max_slide;
	public GameObject Obj_main_label;
	
	GameObject Anchor;
	
	[HideInInspector]
	public GameObject[] Obj_elements = new GameObject[1];
	
	[HideInInspector]
	public string[] Str_names = new string[20];
	
	int V_choosen = -1;
	
	public int V_choosen_sv{
		get{
			return V_choosen;
		}
	}
	
	
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (V_up_step>0){
			V_up_step--;
			if (V_up_step == 0){
				Move(1.0f);
			}
		}
	}
	
	
	
	
	
	public void InitSpisok (float V_anch_x = 0, float V_anch_y = 0) {
		
		// The frame widgets are moved out while rebuilding, so the childCount test below counts
		// only the anchor; they are put back at the end.
		if (Obj_Upper != null && Obj_downer != null){
			Obj_Upper.transform.parent = this.transform.parent;
			Obj_downer.transform.parent = this.transform.parent;
		}
		
		Obj_main_label.GetComponent<UILabel>().text = string.Empty;
		
		if (this.transform.childCount == 0){
			Anchor = new GameObject();
			Anchor.transform.parent = this.transform;
			Anchor.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			Anchor.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		}else{
			foreach (Transform NextCh in Anchor.transform){
				Destroy(NextCh.gameObject);
			}
		}

		
		// Counts names up to the first empty one. Entries must not be null; ClearSpisok sets them
		// all empty.
		int Its = 0;
		for (Its = 0; Its < Str_names.Length; Its++){
			if (Str_names[Its].Length <= 0){
				break;
			}
		}
		System.Array.Resize<GameObject>(ref Obj_elements, Its);
		
		if (Its > 0){
			for (int i = 0; i < Obj_elements.Length; i++){
				GameObject NewOb = (GameObject)GameObject.Instantiate(Prefab_element);
				NewOb.transform.parent = Anchor.transform;
				// Elements stack downward from the top of the panel: with panel height 200,
				// element height 40 and V_anch_y 0, element 0 sits at y = 115 and element 1 at y =
				// 75.
				NewOb.transform.localPosition = new Vector3(V_anch_x, V_anch_y-5+this.GetComponent<UIPanel>().height*0.5f-NewOb.GetComponent<UIWidget>().height*(i-0.5f),0.0f);
				NewOb.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				NewOb.SendMessage("SetNum", i, SendMessageOptions.DontRequireReceiver);
				NewOb.transform.FindChild("Label").GetComponent<UILabel>().text = Str_names[i];
				Obj_elements[i] = NewOb;
			}
			
			// The scroll limit is how far the list overruns the panel: 10 elements of height 40 in
			// a panel of height 200 give 205. A shorter list cannot scroll.
			V_max_slide = 5 + Obj_elements[0].GetComponent<UIWidget>().height*Its - this.GetComponent<UIPanel>().height;
			if (V_max_slide <= 0){
				V_max_slide = 0;
			}
		}
		
		V_choosen = -1;
		Anchor.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
		
		if (Obj_Upper != null && Obj_downer != null){
			Obj_Upper.transform.parent = this.transform;
			Obj_downer.transform.parent = this.transform;
		}
	}
	
	public void ClearSpisok(){
		for (int i = 0; i < Str_names.Length; i++){
			Str_names[i] = string.Empty;
		}
	}
	
	public void Move(float Div){
		
		// Clamps the anchor's y to 0..V_max_slide, so a positive Div moves the list up toward its
		// later entries.
		float Pos = Anchor.transform.localPosition.y;
		Pos += Div;
		if (Pos < 0){
			Pos = 0;
		}
		if (Pos > V_max_slide){
			Pos = V_max_slide;
		}
		Anchor.transform.localPosition = new Vector3(0.0f, Pos, 0.0f);
	}
	
	public void Choose(string Str_name, int num){
		if (Obj_main_label != null){
			Obj_main_label.GetComponent<UILabel>().text = "("+(num+1).ToString()+") "+Str_name;
		}
		
		// Choosing the same entry again clears the choice, but only when both frame widgets exist.
		if (V_choosen != num){
			V_choosen = num;
		}else{
			if (Obj_Upper != null && Obj_downer != null){
				V_choosen = -1;
			}
		}
		
		if (Obj_Upper != null && Obj_downer != null){
			// With no choice, the frame widgets rest 2 units beyond this list's top and bottom
			// edges; with a choice, they meet the chosen element's top and bottom edges.
			// Obj_settings then receives SetNum with the index, or -1.
			if (V_choosen < 0){
				Obj_Upper.GetComponent<UIWidget>().bottomAnchor.target = this.gameObject.transform;
				Obj_Upper.GetComponent<UIWidget>().bottomAnchor.absolute = 2;
				Obj_Upper.GetComponent<UIWidget>().bottomAnchor.relative = 1.0f;
				Obj_downer.GetComponent<UIWidget>().topAnchor.target = this.gameObject.transform;
				Obj_downer.GetComponent<UIWidget>().topAnchor.absolute = -2;
				Obj_downer.GetComponent<UIWidget>().topAnchor.relative = 0.0f;
			}else{
				Obj_Upper.GetComponent<UIWidget>().bottomAnchor.target = Obj_elements[V_choosen].transform;
				Obj_Upper.GetComponent<UIWidget>().bottomAnchor.absolute = 0;
				Obj_Upper.GetComponent<UIWidget>().bottomAnchor.relative = 1.0f;
				Obj_downer.GetComponent<UIWidget>().topAnchor.target = Obj_elements[V_choosen].transform;
				Obj_downer.GetComponent<UIWidget>().topAnchor.absolute = 0;
				Obj_downer.GetComponent<UIWidget>().topAnchor.relative = 0.0f;
			}
			Obj_Upper.GetComponent<UIWidget>().UpdateAnchors();
			Obj_Upper.GetComponent<UIWidget>().ResetAnchors();
			Obj_downer.GetComponent<UIWidget>().UpdateAnchors();
			Obj_downer.GetComponent<UIWidget>().ResetAnchors();
			Obj_settings.SendMessage("SetNum", V_choosen, SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
