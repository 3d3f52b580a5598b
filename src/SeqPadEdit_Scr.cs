/*
 * Flashes Obj_tex like the clear button, but on press sends an Edit message to the parent object.
 */
using UnityEngine;

public class SeqPadEdit_Scr : MonoBehaviour 
{
	public GameObject Obj_tex;
	public Texture Tex_on;
	private Texture Tex_off;
	private Texture Tex_new;
	private int V_stepper = -1;
	
	
	void Awake ()
	{
		
		Tex_off = Obj_tex.GetComponent<UITexture>().mainTexture;
		
	}
	
	void FixedUpdate ()
	{
		// The swap waits for a physics step; a texture queued later before that step replaces the
		// earlier one.
		if (Tex_new != null)
		{
			
			Obj_tex.GetComponent<UITexture>().mainTexture = Tex_new;
			Tex_new = null;
			
		}
		
	}
	
	void Update () 
	{
		
		// Starting from 10, the count reaches 0 on the tenth Update, queues Tex_off once, then
		// rests at -1.
		if (V_stepper >= 0)
		{
			V_stepper--;
		}
		if (V_stepper == 0)
		{
			Tex_new = Tex_off;
		}
		
	}
	
	void OnPress (bool pressed)
	{
			
		if (pressed)
		{
			transform.parent.gameObject.SendMessage ("Edit", SendMessageOptions.DontRequireReceiver);
			Tex_new = Tex_on;
			V_stepper = 10;
		}
			
	}
}
