/// @cond
public abstract class SoundEffect
{
	/// <summary>
	/// Each subclass here passes samples through unchanged while this is false.
	/// </summary>
	public bool effectEnabled;
	public abstract void NextSample(ref float sample_l, ref float sample_r);
}
/// @endcond
