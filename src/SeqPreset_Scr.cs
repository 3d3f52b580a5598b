/*
 * Holds a built-in preset's name and one sound number per pad.
 */
using UnityEngine;

public class SeqPreset_Scr : MonoBehaviour {
	public string Str_name = "Dubstep";
	public int[] V_snd = new int[16];
	
	void Start () {
	}

	void Update () {
	}
}
