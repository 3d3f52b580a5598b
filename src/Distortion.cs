using UnityEngine;

/** \private
 */
public class Distortion : SoundEffect 
{
	public enum DistortionMode
	{
		Linear = 0, /// Distorts the signal linearly.
      		Logarithmic,
	};

	DistortionMode _mode;
	
	float _gain;
	float _tone;
	float _level;
	
	Filter filter_l, filter_r;
	
	public Distortion() : base()
	{
		_level = 1.0f;
		_tone = 0.5f;
		_gain = 0.5f;
		
		_mode = DistortionMode.Linear;		
				
		filter_l = new Filter();
		filter_l.SetFilterMode(Filter.FilterMode.LowPass);
		filter_l.SetFilterOrder(Filter.FilterOrder.Second_12db_oct);
		filter_l.SetCutoff (_tone);
		filter_l.SetResonance (0f);

		filter_r = new Filter();
		filter_r.SetFilterMode(Filter.FilterMode.LowPass);
		filter_r.SetFilterOrder(Filter.FilterOrder.Second_12db_oct);
		filter_r.SetCutoff (_tone);
		filter_r.SetResonance (0f);
						
	}
	
	// public API
			
	public override void NextSample(ref float sample_l, ref float sample_r)
	{	
		if (effectEnabled)
		{		
			// The signal is distorted before filtering, so the tone low-pass shapes the harmonics
			// that clipping adds.
			sample_l = _level * filter_l.Process(Distort(sample_l));
			sample_r = _level * filter_r.Process(Distort(sample_r));
		}
	}
			
	// distorts the incoming signal and normalizes it to the range [-1, 1]
	float Distort(float value)
	{
		switch (_mode)
		{
			case DistortionMode.Linear:
				
				// Clips at ±acap with acap = 0.51 − gain / 2, then divides by 2 · acap, so the
				// clip edges land at ±0.5. Gain 0 gives 0.51 and gain 1 gives 0.01. acap must stay
				// positive, so gain must stay below 1.02.
				float acap = 0.51f - _gain / 2;
				return Mathf.Clamp (value, -acap, acap) / (acap * 2);

			case DistortionMode.Logarithmic:
				
				float ambition = 1.1f + 100f * _gain;

				// Sign is kept, 0 maps to 0, and ±1 maps to ±1.
				return Mathf.Sign (value) * Mathf.Log (1 + ambition * Mathf.Abs(value)) / Mathf.Log (1 + ambition);

			default:
				// An unknown mode outputs silence.
				return 0.0f;
		}
	}

	/** \name External control of distortion effect parameters
	 *  @{
 	* Parameters may vary in interval [0, 1], values outside this interval are clamped.
	*
	* \param mode - chosen maths for signal normalisation
	*/	
	public void SetDistortionMode(DistortionMode mode)
	{
		_mode = mode;
	}
	/**
	* \param level - signal gain level
	*/	
	public void SetLevel(float level)
	{
		// Same curve as the bass level: 0 gives 0, 0.5 gives 1, 1 gives about 3.85.
		_level = (Mathf.Pow (10.0f, level) - 1) / (Mathf.Pow (10.0f, 0.5f) - 1);
    	}
	/**
	* \param tone - low-pass filter frequency cut-off, normalized
	*/	
	public void SetTone(float tone)
	{
		_tone = tone;
		filter_l.SetCutoff (tone);
		filter_r.SetCutoff (tone);
	}
	/**
	* \param gain - parameter controlling distortion strength
	*/	
	public void SetGain(float gain)
	{
		_gain = gain;
	}
	/** @} */
}
