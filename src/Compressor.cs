using UnityEngine;

/** \private
 */
public class Compressor : SoundEffect 
{
	float _treshold;
	float _rate;
	float _gain;
	float _attack;
	float _release;
	
	/// <summary>
	/// Current gain factor. It starts at 1 (no compression) and is smoothed sample by sample.
	/// </summary>
	float k;

	public Compressor() : base()
	{
		_treshold = 0.2f;
		_rate = 0.1f;						
	
		_attack = 0.996f;
		_release = 0.999f;	
		
		_gain = 1.0f;	
		
		k = 1.0f;
	}
	
	// public API
			
	public override void NextSample(ref float sample_l, ref float sample_r)
	{	
		if (effectEnabled)
		{
			// Above threshold, k eases toward threshold + (level − threshold) · rate. Below it, k
			// eases back to 1. Coefficients closer to 1 move k more slowly.
			if (Level (sample_l, sample_r) > _treshold)
				k = _attack * k + (1 - _attack) * (_treshold + (Level (sample_l, sample_r) - _treshold) * _rate);
			else
				k = _release * k + (1 - _release) * 1.0f;
			
			sample_l = sample_l * (k * _gain);
			sample_r = sample_r * (k * _gain);
		}
	}
	
	float Level(float sample_l, float sample_r)
	{
		return (Mathf.Abs (sample_l) + Mathf.Abs (sample_r)) / 2;
	}
	
	// get current compression level
	public float GetCompressionLevel()
	{
		// Reports 1 − k, so no compression reads 0.
		return Mathf.Clamp01 (1.0f - k);
	}
	
	/** \name External control of compressor parameters
	 *  @{
 	* Parameters may vary in interval [0, 1], values outside this interval are clamped.
	*
	* \param treshold - level above which the input signal is compressed
	*/
	public void SetTreshold(float treshold)
	{
		// Divides by √2, so threshold 1 becomes about 0.707.
		_treshold = Mathf.Clamp01 (treshold / Mathf.Sqrt(2));
	}

	/**
	* \param rate - controls the amount of compression, higher values produce "heavier" compression.
	*/
	public void SetRate(float rate)
	{
		// Inverted: rate 1 gives _rate 0, so k targets the threshold alone, the heaviest setting.
		_rate = Mathf.Clamp01 (1.0f - rate);
	}

	/**
	* \param gain - signal gain level
	*/
	public void SetGain(float gain)
	{
		_gain = (Mathf.Pow (10.0f, gain) - 1) / (Mathf.Pow (10.0f, 0.5f) - 1);
	}

	/**
	* \param attack - controls speed at which the compressor engages
	*/
	public void SetAttack(float attack)
	{
		// Input 0 gives 0.97997 and input 1 gives about 0.99996. A higher input gives a slower
		// response.
		_attack = 0.99997f - 0.02f * Mathf.Exp (-8.0f * attack);
	}

	/**
	* \param release - controls speed at which the compressor disengages
	*/
	public void SetRelease(float release)
	{
		_release = 0.99997f - 0.02f * Mathf.Exp (-8.0f * release);
	}
	/** @} */	
}
