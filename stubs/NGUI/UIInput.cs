// Stand-in for NGUI's UIInput: selected by the OnSelect message, it takes the typed text until return or
// OnSelect(false); return sends onSubmit to this object, as NGUI's onSubmit.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum Validation { None, Name }

	public UILabel label;
	public string value = "";
	public string defaultText = "";
	public Validation validation;
	public string onSubmit;
	bool selected, fresh;

	void OnSelect(bool isSelected)
	{
		selected = fresh = isSelected;
	}

	void Update()
	{
		if (!selected) return;
		// The first key typed replaces the whole text, as when all of it is selected on focus.
		foreach (char ch in Input.inputString)
		{
			if (fresh) value = "";
			fresh = false;
			if (ch == '\b') value = value.Length > 0 ? value.Substring(0, value.Length - 1) : value;
			else if (validation == Validation.None) value += ch;
			else if (char.IsLetter(ch) || ch == ' ' || ch == '\'') value += value.Length == 0 || value.EndsWith(" ") ? char.ToUpper(ch) : ch;
			label.text = value;
		}
		if (Input.GetKeyDown("return"))
		{
			selected = false;
			if (onSubmit != null) gameObject.SendMessage(onSubmit, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void UpdateLabel()
	{
		label.text = value.Length > 0 ? value : defaultText;
	}
}
