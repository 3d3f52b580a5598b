using UnityEngine;

/// <summary>
/// IIR filter for one channel: a cascade of one-pole sections, one per 6 dB/octave of slope, made with the
/// bilinear transform. Low-pass runs the low sections, high-pass the high ones, band-pass both around its cutoff.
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
	float V_tan;
	float V_low_g;
	float V_high_g;
	float V_feedback;
	float V_last;
	float[] V_low = new float[4];
	float[] V_high = new float[4];
	
	public void SetFilterMode (FilterMode mode){
		V_mode = mode;
		SetCoefs();
	}
	
	public void SetFilterOrder (FilterOrder order){
		V_stages = (int)order+1;
		SetCoefs();
	}
	
	/// <summary>
	/// Cutoff is normalised to half the sample rate: 1 is the Nyquist frequency.
	/// </summary>
	public void SetCutoff (float cutoff){
		V_tan = Mathf.Tan(Mathf.PI/2f*Mathf.Clamp01(cutoff));
		SetCoefs();
	}
	
	// Each section's cutoff is shifted so that the cascade is -3 dB at the cutoff. Band-pass counts its
	// low and high sections as one cascade, so its centre is -3 dB and it falls away on both sides.
	void SetCoefs (){
		float V_shift = Mathf.Sqrt(Mathf.Pow(2f, 1f/(V_mode == FilterMode.BandPass ? 2*V_stages : V_stages))-1f);
		V_low_g = V_tan/(V_shift+V_tan);
		V_high_g = V_tan*V_shift/(1f+V_tan*V_shift);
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
			if (V_mode != FilterMode.HighPass)
				sample = Section(ref V_low[n], V_low_g, sample);
			if (V_mode != FilterMode.LowPass)
				sample -= Section(ref V_high[n], V_high_g, sample);
		}
		V_last = sample;
		return sample;
	}
	
	// One low-pass section on a trapezoidal integrator; the input less its output is the high-pass.
	static float Section (ref float state, float g, float sample){
		float v = g*(sample-state);
		float low = v+state;
		state = low+v;
		return low;
	}
}
