using UnityEngine;

public class Eqv_Scr : MonoBehaviour {
	
	public Vector3 V_eqv = new Vector3(1,1,1);
	public Vector3 V_eqv2 = new Vector3(1,1,1);

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each band is the product of both vectors' matching components, both defaulting to 1.
		GetComponent<SEF_Equalizer>().lowFreq = V_eqv.x*V_eqv2.x;
		GetComponent<SEF_Equalizer>().midFreq = V_eqv.y*V_eqv2.y;
		GetComponent<SEF_Equalizer>().highFreq = V_eqv.z*V_eqv2.z;
	}
}
