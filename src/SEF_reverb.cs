using UnityEngine;

/// <summary>
/// Runs the project's Reverb over the listener's stereo output. delaySeconds (0..0.2) sets the mix and
/// decay (0..0.3) the decay, each scaled to 0..1; both at 0 leave the sound as it was.
/// </summary>
public class SEF_reverb : MonoBehaviour {
	
	public float delaySeconds;
	public float decay;
	
	Reverb Obj_reverb;
	
	void Awake () {
		Obj_reverb = new Reverb(4);
		Obj_reverb.effectEnabled = true;
	}
	
	void OnAudioFilterRead (float[] data, int channels){
		Obj_reverb.SetMixLevel(delaySeconds/0.2f);
		Obj_reverb.SetDecay(decay/0.3f);
		for (int i = 0; i+1 < data.Length; i += channels){
			Obj_reverb.NextSample(ref data[i], ref data[i+1]);
		}
	}
}
