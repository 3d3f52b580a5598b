using UnityEngine;

/** \private
 */
public class BassBooster : SoundEffect
{
	/// <summary>
	/// Output is scaled by (level / 2 + 1), so with level 1 a sample x with low band f becomes (x +
	/// f) / 1.5.
	/// </summary>
	float _level;
	float _cutoff;
	Filter filter_l, filter_r;
	float filtered_sample_l = 0.0f;
	float filtered_sample_r = 0.0f;
	float bass_level;

	public BassBooster() : base()
	{
		_level = 0.5f;
		_cutoff = 0.1f;

		filter_l = new Filter();
		filter_r = new Filter();

		filter_l.SetFilterMode(Filter.FilterMode.LowPass);
		filter_r.SetFilterMode(Filter.FilterMode.LowPass);

		filter_l.SetCutoff (_cutoff);
		filter_r.SetCutoff (_cutoff);

		filter_l.SetResonance (0.0f);
		filter_r.SetResonance (0.0f);

		bass_level = 0.0f;
	}

	// public API
			
	public override void NextSample(ref float sample_l, ref float sample_r)
	{	
		if (effectEnabled)
		{
			filtered_sample_l = filter_l.Process(sample_l);
			filtered_sample_r = filter_r.Process(sample_r);

			UpdateBassLevel(filtered_sample_l, filtered_sample_r);

			// Dry signal plus the low-passed band times level. The divisor keeps the peak down as
			// level rises.
			sample_l = (sample_l + _level * filtered_sample_l) / (_level / 2 + 1);
			sample_r = (sample_r + _level * filtered_sample_r) / (_level / 2 + 1);
		}
	}		
	
	// update the bass level
	void UpdateBassLevel(float bass_sample_l, float bass_sample_r)
	{
		bass_level = (Mathf.Abs (bass_sample_l) + Mathf.Abs (bass_sample_r)) / 2;
	}
	
	// get current bass level
	public float GetBassLevel()
	{
		// The meter scales by √2 and by level clamped to [1, 3], so levels below 1 never shrink
		// it.
		return Mathf.Clamp01 (bass_level * Mathf.Sqrt (2f) * Mathf.Clamp(_level, 1f, 3f));
	}
	
	/** \name External control of bass booster effect parameters
	 *  @{
 	* Parameters may vary in interval [0, 1], values outside this interval are clamped.
	
	* \param level - gain level for filtered signal
	*
	*/
	public void SetLevel(float level)
	{
		// Maps level through (10^level − 1) / (10^0.5 − 1): 0 gives 0, 0.5 gives 1, 1 gives about
		// 3.85.
		_level = (Mathf.Pow (10.0f, level) - 1) / (Mathf.Pow (10.0f, 0.5f) - 1);
    }

	/**
	* \param freq - cutoff frequency, normalized
	*
	*/
	public void SetFrequency(float freq)
	{
		// freq 1 gives cutoff 0.025 and freq 0.4 gives 0.01. Negative input gives 0.
		_cutoff = Mathf.Clamp (freq / 40, 0f, 0.025f);
		filter_l.SetCutoff (_cutoff);
		filter_r.SetCutoff (_cutoff);
	}
	/** @} */
}
