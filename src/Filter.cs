using UnityEngine;

/// <summary>
/// IIR filter for one channel: a cascade of one-pole sections, one per 6 dB/octave of slope. Low-pass
/// runs the low sections, high-pass the high ones, band-pass both at the same cutoff.
/// </summary>
public class Filter {
	
	public enum FilterMode {
		LowPass,
		HighPass,
		BandPass
	}
	
	public enum FilterOrder {
		First_6db_oct,
		Second_12db_oct,
		Third_18db_oct,
		Fourth_24db_oct
	}
	
	FilterMode V_mode = FilterMode.LowPass;
	int V_stages = 1;
	float V_coef = 1f;
	float V_feedback;
	float V_last;
	float[] V_low = new float[4];
	float[] V_high = new float[4];
	
	public void SetFilterMode (FilterMode mode){
		V_mode = mode;
	}
	
	public void SetFilterOrder (FilterOrder order){
		V_stages = (int)order+1;
	}
	
	/// <summary>
	/// Cutoff is normalised to half the sample rate: 1 is the Nyquist frequency.
	/// </summary>
	public void SetCutoff (float cutoff){
		V_coef = 1f-Mathf.Exp(-Mathf.PI*Mathf.Clamp01(cutoff));
	}
	
	/// <summary>
	/// 0 gives no peak; towards 1 the output is fed back against the input so the cutoff rings.
	/// </summary>
	public void SetResonance (float resonance){
		V_feedback = Mathf.Clamp01(resonance)*3.5f;
	}
	
	public float Process (float sample){
		sample -= V_feedback*V_last;
		for (int n = 0; n < V_stages; n++){
			if (V_mode != FilterMode.HighPass){
				V_low[n] += V_coef*(sample-V_low[n]);
				sample = V_low[n];
			}
			if (V_mode != FilterMode.LowPass){
				V_high[n] += V_coef*(sample-V_high[n]);
				sample -= V_high[n];
			}
		}
		V_last = sample;
		return sample;
	}
}
