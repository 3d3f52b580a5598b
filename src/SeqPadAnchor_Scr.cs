/*
 * In Awake, builds a Vnum_X by Vnum_Y grid of pad prefabs as children spread evenly over this
 * widget, and gives each SeqPad_Scr its row-major index.
 */
using UnityEngine;
using System;
using System.Timers;


public class SeqPadAnchor_Scr : MonoBehaviour {

	public GameObject Prefab_PAD;
	private GameObject Obj_root;

	public int Vnum_X;
	public int Vnum_Y;
	
	private GameObject[]  Obj_pads = new GameObject[1];
	
	void Awake () 
	{
		
		Obj_root = GameObject.Find("UI Root");
		
		Array.Resize<GameObject>(ref Obj_pads, Vnum_X*Vnum_Y);
		for (int vx = 0; vx < Vnum_X; vx++)
		{
			for (int vy = 0; vy < Vnum_Y; vy++)
			{
				GameObject Obj_new = (GameObject)Instantiate(Prefab_PAD);
				
				Obj_new.transform.parent = transform;
				// Cell centres, for example width 400 and Vnum_X 4: column 0 sits at
				// 400*(0.125-0.5) = -150. Y is negated so row 0 is at the top.
				Obj_new.transform.localPosition = new Vector3(transform.GetComponent<UIWidget>().width * ((vx + 0.5f)/Vnum_X - 0.5f), -1f * transform.GetComponent<UIWidget>().height * ((vy + 0.5f)/Vnum_Y - 0.5f), 0);
				Obj_new.transform.localScale = new Vector3(1, 1, 1);
				
				// The index vy*Vnum_X+vx equals the pad's slot in Obj_pads.
				Obj_new.GetComponent<SeqPad_Scr>().V_seq_num = vy*Vnum_X + vx;
				
				Obj_pads[vy*Vnum_X + vx] = Obj_new;
			}
		}
	}
	
	void Start () 
	{
		
	}
	
	
	
	void Update () 
	{
	
	}
}
