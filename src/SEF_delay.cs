using UnityEngine;

/// <summary>
/// Runs the project's Delay over the listener's stereo output. sampesInDelay counts 80ths of the
/// longest delay, 0.5 s; delayBlend (0..0.75) sets both the mix and the decay of the echoes. A blend of
/// 0 leaves the sound as it was.
/// </summary>
public class SEF_delay : MonoBehaviour {
	
	public int sampesInDelay;
	public float delayBlend;
	
	Delay Obj_delay;
	
	void Awake () {
		Obj_delay = new Delay(0.5f);
		Obj_delay.effectEnabled = true;
	}
	
	void OnAudioFilterRead (float[] data, int channels){
		Obj_delay.SetDelay(sampesInDelay/80f);
		Obj_delay.SetDecay(delayBlend);
		Obj_delay.SetMixLevel(delayBlend);
		for (int i = 0; i+1 < data.Length; i += channels){
			Obj_delay.NextSample(ref data[i], ref data[i+1]);
		}
	}
}
