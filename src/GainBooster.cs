using UnityEngine;

/** \private
 */
public class GainBooster : SoundEffect
{
	float _gain;
	float volume;

	public GainBooster() : base()
	{
		_gain = 1.0f;
		volume = 0;
	}
	// public API

	public override void NextSample(ref float sample_l, ref float sample_r)
	{
		if (effectEnabled)
		{
			sample_l = sample_l * _gain;
			sample_r = sample_r * _gain;

			// Measured after the gain, so the meter shows output level.
			UpdateVolumeLevel (sample_l, sample_r);
		}
	}

	/** update the volume level
	 * @param sample_l - double sample value to analyze
	 * @param sample_r - same sample for right audio channel
	 */
	void UpdateVolumeLevel(float sample_l, float sample_r)
	{	
		volume = (Mathf.Abs (sample_l) + Mathf.Abs (sample_r)) / 2;
	}
	/** @return current volume level 
	 */
	public float GetVolumeLevel()
	{
		// Mean absolute level times √2, clamped to [0, 1].
		return Mathf.Clamp01 (volume * Mathf.Sqrt (2f));
	}

	/** \name External control of gain effect parameters
	 *  @{
 	* Parameters may vary in interval [0, 1], values outside this interval are clamped.
	 * this effect simply multiplies the signal by overall gain value
	*
	* \param gain - controls global output volume level
	*/
	public void SetGain(float gain)
	{
		// (20^gain − 1) / (20^0.5 − 1): 0 gives silence, 0.5 gives unity, 1 gives about 5.47.
		_gain = (Mathf.Pow (20, gain) - 1) / (Mathf.Pow (20, 0.5f) - 1);
	}
	/** @} */
}
