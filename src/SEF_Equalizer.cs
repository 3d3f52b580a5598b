using UnityEngine;

/// <summary>
/// Runs the project's 3-band Equalizer over the listener's stereo output. Each field is 0..2: 1 leaves
/// its band as it was, 0 removes it, 2 doubles it.
/// </summary>
public class SEF_Equalizer : MonoBehaviour {
	
	public float lowFreq = 1f;
	public float midFreq = 1f;
	public float highFreq = 1f;
	
	Equalizer Obj_eqv;
	
	void Awake () {
		Obj_eqv = new Equalizer(3);
		Obj_eqv.effectEnabled = true;
	}
	
	void OnAudioFilterRead (float[] data, int channels){
		Obj_eqv.SetBandLevel(0, lowFreq*0.5f);
		Obj_eqv.SetBandLevel(1, midFreq*0.5f);
		Obj_eqv.SetBandLevel(2, highFreq*0.5f);
		for (int i = 0; i+1 < data.Length; i += channels){
			Obj_eqv.NextSample(ref data[i], ref data[i+1]);
		}
	}
}
