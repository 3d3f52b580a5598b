/*
 * Handles the StopRec and StopPreset messages that BlackPanelScr on the same object sends on
 * Escape. Each closes its panel by sending OnPress(true) to a button found by child path.
 */
using UnityEngine;

public class BlackPanel_dop : MonoBehaviour {
	
	
	void StopRec ()
	{
		GetComponent<BlackPanelScr>().Obj_rec.transform.FindChild("UpperPanel").FindChild("BackButton").gameObject.SendMessage ("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Debug.Log("C L O S E d");
	}
	void StopPreset ()
	{
		GetComponent<BlackPanelScr>().Obj_preset.transform.FindChild("PanelBG").FindChild("CancelButton_spisok").gameObject.SendMessage ("OnPress", true, SendMessageOptions.DontRequireReceiver);
		Debug.Log("C L O S E d");
	}
}
