// Stand-in for NGUI's UIWidget: alpha, size and edge anchors, with nothing drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
	}

	public int width = 100;
	public int height = 100;
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	float mAlpha = 1f;

	public float alpha
	{
		get => mAlpha;
		set => mAlpha = Mathf.Clamp01(value);
	}

	// Puts the bottom or top edge on the target's bottom plus relative of its height, plus absolute.
	public void UpdateAnchors()
	{
		if (bottomAnchor.target != null) Place(bottomAnchor, 0.5f);
		if (topAnchor.target != null) Place(topAnchor, -0.5f);
	}

	void Place(AnchorPoint anchor, float side)
	{
		Transform t = anchor.target;
		UIWidget w = t.GetComponent<UIWidget>();
		float h = w != null ? w.height : t.GetComponent<UIPanel>().height;
		float edge = t.position.y + ((anchor.relative - 0.5f) * h + anchor.absolute) * t.lossyScale.y;
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, (edge - transform.parent.position.y) / transform.parent.lossyScale.y + side * height, p.z);
	}

	public void ResetAnchors() { }
}
