using UnityEngine;

/** \private
 */
public class StereoEnhancer : SoundEffect
{
	float _level;
	int _phase_l, _phase_r;
	
	/// <summary>
	/// Equals outputSampleRate / 40, for example 48000 gives 1200 samples (25 ms). Both phases
	/// default to half of it.
	/// </summary>
	int N_BUF;
	const int FACTOR = 40;
	float[] buffer_l, buffer_r;
	int position;
	int out_pos_l, out_pos_r;
		
	public StereoEnhancer() : base()
	{
		// delay buffer length in samples
		N_BUF = AudioSettings.outputSampleRate / FACTOR;
				
		// mix level is for left and right channel
		_level = 0.5f;
		
		// set phase shifts for left and right channel
		_phase_l = _phase_r = N_BUF / 2;
		
		buffer_l = new float[N_BUF];
		buffer_r = new float[N_BUF];
		
		position = 0;
	}
	
	// public API
			
	public override void NextSample(ref float sample_l, ref float sample_r )
	{	
		if (effectEnabled)
		{
			// refresh buffers
			UpdateBuffers(sample_l, sample_r);
					
			// apply stereo shift
			sample_l = (1 - _level) * sample_l + _level * buffer_r [out_pos_r];
			sample_r = (1 - _level) * sample_r + _level * buffer_l [out_pos_l];		
		}
	}	
	
	/** update echo_buffers 
	 * @param sample_l - double sample value to analyze
	 * @param sample_r - same sample for right audio channel
	 */
	void UpdateBuffers(float sample_l, float sample_r)
	{					
		// update buffers
		buffer_l [position] = sample_l;
		buffer_r [position] = sample_r;						
		
		// define output position
		out_pos_l = position - _phase_l;
		out_pos_r = position - _phase_r;
		
		// One wrap suffices because a phase never exceeds N_BUF. A phase of exactly N_BUF also
		// lands on the sample just written.
		if (out_pos_l < 0) out_pos_l += N_BUF;
		if (out_pos_r < 0) out_pos_r += N_BUF;
		
		// iterate over buffer array to represent timeline
		position++;
		if (position == N_BUF) position = 0;
	}	
	
	/** \name External control of Stereo Enhancer effect parameters
	 *  @{
 	* Parameters may vary in interval [0, 1], values outside this interval are clamped.
	*
	* \param level - defines the output mix ratio between original and altered signal
	*/ 
	public void SetLevel(float level)
	{
		_level = Mathf.Clamp01(level);
	}				
	
	/** 
	* \param channel - 0 for left channel and 1 for right one
	* \param phase - controls phase shift within stereo effect as a fraction of the buffer length, acceptable range for values is [0, 1].
	*/ 				
	public void SetPhase(int channel, float phase)
	{
		// Channel values other than 0 and 1 are ignored.
		if (channel == 0) _phase_l = (int)(N_BUF * Mathf.Clamp01 (phase));
		else if (channel == 1) _phase_r = (int)(N_BUF * Mathf.Clamp01 (phase));
	}
	/** @} */
}
