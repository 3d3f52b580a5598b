using UnityEngine;

public class SeqSounder_Scr : MonoBehaviour {

	/// <summary>
	/// A new clip on a busy source fades the old one out over V_fade_max frames before swapping, to
	/// avoid a click from cutting it off.
	/// </summary>
	int V_fade_max = 5;
	
	int V_fade;
	
	AudioClip Snd_next;
	float V_vol_next = 1.0f;
	float V_pitch_next = 1.0f;
	float V_pan_next = 1.0f;
	
	// Use this for initialization
	void Start () {
		// Primes the source with neutral volume, pitch and pan and no clip.
		ScrPlay(null, 1.0f, 1.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Snd_next != null){
			V_fade--;
			if (V_fade < 0 || !this.GetComponent<AudioSource>().isPlaying){
				this.GetComponent<AudioSource>().Stop();
				this.GetComponent<AudioSource>().clip = Snd_next;
				this.GetComponent<AudioSource>().volume = V_vol_next;
				this.GetComponent<AudioSource>().pitch = V_pitch_next;
				this.GetComponent<AudioSource>().panStereo = V_pan_next;
				this.GetComponent<AudioSource>().Play();
				Snd_next = null;
			}else{
				// Volume steps down to V_fade/V_fade_max of where it was, e.g. 4/5, 3/5 ... 1/5; frame
				// zero is skipped and the swap happens once V_fade goes below zero, or at once when the
				// old clip has ended.
				if (V_fade != 0){
					this.GetComponent<AudioSource>().volume *= (float)V_fade/(V_fade+1);
				}
			}
		}
	}
	
	/// <summary>
	/// If the source is silent the clip starts immediately; otherwise it is queued and the last
	/// call before the fade ends wins. A null clip is never queued.
	/// </summary>
	public void ScrPlay(AudioClip V_clip, float V_vol, float V_pitch, float V_pan){
		if (this.GetComponent<AudioSource>().isPlaying){
			V_fade = V_fade_max;
			Snd_next = V_clip;
			V_vol_next = V_vol;
			V_pitch_next = V_pitch;
			V_pan_next = V_pan;
		}else{
			this.GetComponent<AudioSource>().clip = V_clip;
			this.GetComponent<AudioSource>().volume = V_vol;
			this.GetComponent<AudioSource>().pitch = V_pitch;
			this.GetComponent<AudioSource>().panStereo = V_pan;
			this.GetComponent<AudioSource>().Play();
		}
		
	}
}
