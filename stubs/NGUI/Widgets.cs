// Stand-in for NGUI's UITexture, UILabel, UIPanel, UISlider and Localization: their values, nothing drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color gradientTop, gradientBottom;

	public void UpdateNGUIText() { }
}

public class UIPanel : MonoBehaviour
{
	public float height = 300;
}

public class UISlider : MonoBehaviour
{
	// The message sent to this object when the value changes, as NGUI's onChange.
	public string onChange;
	float mValue;

	public float value
	{
		get => mValue;
		set
		{
			if (mValue == value) return;
			mValue = value;
			if (onChange != null) gameObject.SendMessage(onChange, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public static class Localization
{
	// No language data is loaded: the key itself.
	public static string Get(string key) => key;
}
