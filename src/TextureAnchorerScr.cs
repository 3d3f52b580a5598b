using UnityEngine;

/// <summary>
/// Marks a background texture as custom; SeqPlay_Scr clears forCustom on its first press.
/// </summary>
public class TextureAnchorerScr : MonoBehaviour {
	public bool forCustom;
}
