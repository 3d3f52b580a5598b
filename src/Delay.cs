using UnityEngine;

/** \private
 */
public class Delay : SoundEffect
{	
	const int bufferSizeMultiplier = 2;
	float maxDelay;

	int delaySamples; // Dry-wet mix -> delaySamples = 0		
	float decayLevel;
	float feedbackLevel;
	float mixLevel;

	float amp;

	// The number of frames of circular buffer
	int bufferSize;
	float[] buffer_l;
	float[] buffer_r;

	// Buffer position indexes
	int delayReader;
	int delayWriter;

	int indexPrevious;
	int indexCurrent;

	float dataFinal_l;
	float dataFinal_r;

	float dataCurrent_l;
	float dataCurrent_r;

	public Delay(float maxDelaySeconds) : base()
	{	
		maxDelay = maxDelaySeconds;
		// The buffer holds four times maxDelay seconds at the output rate, so maxDelaySeconds must
		// be positive or every read indexes an empty array.
		bufferSize = (int)(4f * maxDelay * AudioSettings.outputSampleRate);

		amp = 1.0f;

		Reset ();
	}
	
	public void Reset()
	{
		// The writer starts at the last slot. Reset also drops any echo tail still held.
		delayWriter = bufferSize - 1;
		
		buffer_l = new float[bufferSize];
		buffer_r = new float[bufferSize];
	}
	
	// public API
	
	public override void NextSample(ref float sample_l, ref float sample_r)
	{	
		if (effectEnabled)
		{
			// Distance from datum i_current to datum i_previous = delaySamples
			delayReader = delayWriter - delaySamples;
		
			// Correct reader position to prevent reading buffer[-1]
			if (delayReader < 0) delayReader += (bufferSize - 1); // '-1' - to make space for a pointer
			indexCurrent = delayReader;				
			indexPrevious = delayReader - 1;
			
			// reader position can be 0, writer position can't
			if (indexPrevious < 0) indexPrevious += (bufferSize - 1);

			dataCurrent_l = buffer_l [indexCurrent];
			dataCurrent_r= buffer_r [indexCurrent];
							
			// The delayed datum is fed back with feedbackLevel as the repeat ratio. Values of 1 or
			// more make the echoes hold or grow.
			dataFinal_l = sample_l + dataCurrent_l * feedbackLevel;
			dataFinal_r = sample_r + dataCurrent_r * feedbackLevel;

			// Datum needs to appear in the buffer before i_current
			buffer_l [delayWriter] = dataFinal_l;
			buffer_r [delayWriter] = dataFinal_r;
			
			// Mix current and previous samples at output according to balance 
			sample_l = (1 - mixLevel) * sample_l + mixLevel * (dataFinal_l/2 + dataCurrent_l * decayLevel/2);
			sample_r = (1 - mixLevel) * sample_r + mixLevel * (dataFinal_r/2 + dataCurrent_r * decayLevel/2);
			
			// Move first order reflection to the output for the case of zero feedback
			sample_l = sample_l * amp;
			sample_r = sample_r * amp;
			
			// Enable the circular buffer by moving pointer forward
			delayWriter ++;
			
			// Circle back when end of buffer is reached
			if(delayWriter > bufferSize - 1) delayWriter = 0;
		}		
	}		
	
	/** \name External control of delay effect parameters
	 *  @{
 	* Parameters may vary in interval [0, 1], values outside this interval are clamped.
	*	delay parameter is modified in samples, {level, decay and mix} are modified as dry/wet.
	*
	*/		
	public void SetDelay(float delay)
	{
		// Only a quarter of the buffer is addressed, so delay 1 equals maxDelay seconds. The
		// buffers reset only when the sample count actually changes.
		int delaySamples_new = (int) (delay * bufferSize / 4f);
		if (delaySamples != delaySamples_new)
		{
			delaySamples = delaySamples_new;
		
			Reset();
		}
	}
	
	public void SetDecay(float decay)
	{
		// decay sets both the feedback ratio and half of it as the weight of the delayed tap at
		// the output.
		decayLevel = decay / 2;
		feedbackLevel = decay;
	}	
	
	public void SetMixLevel(float mix)
	{
		mixLevel = Mathf.Clamp01 (mix);
		// amp uses the unclamped mix, so mix 0.5 gives 1.5.
		amp = 1.0f + mix;
	}
	/** @} */
}
