// Stand-in for NGUI's tweens: UITweener, TweenAlpha, TweenPosition, and UIPlayTween that plays one on a press.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	int direction;

	/// <summary>
	/// Only zeroes factor; NGUI also applies the start value and starts a reversed tween at 1.
	/// </summary>
	public void ResetToBeginning()
	{
		factor = 0;
	}

	public void Play(bool forward = true)
	{
		direction = forward ? 1 : -1;
	}

	void Update()
	{
		if (direction == 0) return;
		factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
		OnUpdate(factor);
		if (factor == 0 || factor == 1) direction = 0;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float factor) => GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public bool forward = true;

	void OnPress(bool pressed)
	{
		if (pressed) tweenTarget.GetComponent<UITweener>().Play(forward);
	}
}
