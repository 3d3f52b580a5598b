using UnityEngine;

/** \private
 */
public class Reverb : SoundEffect
{
	const float baseDelay = 0.25f; //seconds
	const int randomSeed = 6272894;

	float amp = 1.0f;
	
	int delayLinesNumber;
	Delay[] delayLine;		
	
	public Reverb (int delayLines) : base()
	{	
		delayLinesNumber = delayLines;
		
		delayLine = new Delay[delayLinesNumber];
		// Reseeds the global UnityEngine.Random, so the line lengths repeat on every construction
		// and later random draws elsewhere follow this seed.
		UnityEngine.Random.seed = randomSeed;
		
		for (int n = 0; n < delayLinesNumber; n++)
		{
			delayLine[n] = new Delay(baseDelay);
			
			// Delay lines differ in delay
			delayLine[n].SetDelay (UnityEngine.Random.Range(0.5f, 1f));
			
			delayLine[n].Reset();
			// Lines are enabled individually, so only this effect's own flag bypasses the chain.
			delayLine[n].effectEnabled = true;
		}
		
		amp = 1.0f;
	}		
	
	// public API
	
	public override void NextSample(ref float sample_l, ref float sample_r)
	{			
		if (effectEnabled)
		{
			for (int n = 0; n < delayLinesNumber; n++)
			{				
				// Pipe the signal through all delay lines
				delayLine[n].NextSample (ref sample_l, ref sample_r);					
			}
		
			sample_l = sample_l * amp;
			sample_r = sample_r * amp;
	
		}		
	}		
	
	/** \name External control of Reverb effect
	 *  @{
 	* Parameters may vary in interval [0, 1], values outside this interval are clamped.
	 *
	 */
	public void SetDecay(float decay)
	{
		// Halved, so decay 1 gives each line a feedback of 0.5.
		decay = decay*0.5f;
		
		// Overlay the outcome of all delay lines as a combined reverberation effect
		for (int n = 0; n < delayLinesNumber; n++)
		{
			delayLine[n].SetDecay(decay);
		}
	}	

	public void SetMixLevel(float mix)
	{
		mix = mix*0.4f;

		// Overlay the outcome of all delay lines as a combined reverberation effect
		for (int n = 0; n < delayLinesNumber; n++)
		{
			delayLine[n].SetMixLevel(mix);
		}		
		
		// use a different amp to prevent clipping
		amp = 1.0f + mix*2f;
	}
	/** @} */		
}
