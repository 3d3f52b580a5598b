using UnityEngine;

/** \private
 * Equalizer effect represents a cascade of low-pass, high-pass and band-pass IIR filters
 * \param N_BANDS - number of frequency subbands to use
 */
public class Equalizer : SoundEffect
{
	int N_BANDS;
	Filter[][] band_filter;
	float[] _band_level;

	/// <summary>
	/// Row 0 serves 3 bands and row 1 serves 8. Each row's length must equal its band count.
	/// </summary>
	static float[][] F_BANDS = 
	{ 
		new float[] {.15f, .4f, .6f},
		new float[] {.002f, .008f, .025f, .05f, .1f, .25f, .45f, .9f}
	}; 

	float buff_l, buff_r;

	/** constructor
	 * @param num_bands the number of frequency subbands to use, 3 or 8 at the moment
	 */
	public Equalizer (int num_bands) : base ()
	{
		// An unsupported count leaves N_BANDS at 0, so NextSample and SetBandLevel do nothing.
		if (num_bands != 8 && num_bands != 3)
		{
			Debug.LogError ("Equalizer: " + num_bands + " channels not supported, 3 or 8 expected");
			return;
		}
		N_BANDS = num_bands;

		_band_level = new float[N_BANDS];

		band_filter = new Filter[N_BANDS][];
		for(int band = 0; band < N_BANDS; ++band)
		{
			_band_level[band] = 0;
			band_filter[band] = new Filter[2];
			for (int channel = 0; channel < 2; channel++)
			{
				band_filter[band][channel] = new Filter();
				if(band == 0) // set first filter to low-pass mode, everything else to band-pass
				{
					band_filter[band][channel].SetFilterMode(Filter.FilterMode.LowPass);
					// Orders are cast from integers, so they depend on the declaration order of
					// Filter.FilterOrder. The middle bands always get 1.
					band_filter[band][channel].SetFilterOrder((Filter.FilterOrder)(N_BANDS == 3 ? 0 : 2));
				}
				else if(band == N_BANDS - 1)
				{
					band_filter[band][channel].SetFilterMode(Filter.FilterMode.HighPass); // set last filter to high-pass mode
					band_filter[band][channel].SetFilterOrder((Filter.FilterOrder)(N_BANDS == 3 ? 0 : 3)); 
				}
				else
				{
					band_filter[band][channel].SetFilterMode(Filter.FilterMode.BandPass);
					band_filter[band][channel].SetFilterOrder((Filter.FilterOrder)1);
				}

				// no peaks should be there
				band_filter[band][channel].SetCutoff (F_BANDS[N_BANDS == 3 ? 0 : 1] [band]);
				band_filter[band][channel].SetResonance (0.0f);
			}
		}
	}

	// public API

	public override void NextSample(ref float sample_l, ref float sample_r)
	{ 
		if (effectEnabled)
		{
			// Keeps the dry input, so every band filters the unmodified sample and not the running
			// sum.
			buff_l = sample_l;
			buff_r = sample_r;

			// Compute output signal composed of amplified bands
			for(int band = 0; band < N_BANDS; ++ band)
			{
				// Output is dry plus the sum of level · band. Level 0 leaves a band unchanged, −1
				// removes it and +1 doubles it.
				sample_l = sample_l  +  _band_level[band] * band_filter[band][0].Process(buff_l);
				sample_r = sample_r  +  _band_level[band] * band_filter[band][1].Process(buff_r);
			}
		}
	}

	/** External control of equalizer effect 
	* @param band - frequency sub-band number, 0 - bass, N_BANDS - 1 - treble range
	* @param level - signal gain level
	*/
	public void SetBandLevel(int band, float level)
	{		
		// Negative band indices are not rejected and would throw.
		if (band >= N_BANDS) return;
		// Slider 0..1 maps to −1..1, so 0.5 is flat.
		_band_level[band] = Mathf.Clamp (2.0f * level - 1, -1f, 1f); // The equalizer filter is bi-directional, the bands are amplified up to 100%
	}
}
