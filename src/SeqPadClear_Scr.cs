/*
 * On press, clears the parent SeqPad_Scr and flashes Obj_tex to Tex_on. Update counts ten frames
 * before queueing the original texture, and FixedUpdate applies any queued texture.
 */
using UnityEngine;

public class SeqPadClear_Scr : MonoBehaviour {
	
	public GameObject Obj_tex;
	public Texture Tex_on;
	private Texture Tex_off;
	private Texture Tex_new;
	private int V_stepper = -1;

	void Awake ()
	{
		
		// The texture shown at Awake is the one restored after each flash.
		Tex_off = Obj_tex.GetComponent<UITexture>().mainTexture;
		
	}
	
	void FixedUpdate ()
	{
		if (Tex_new != null)
		{
			
			Obj_tex.GetComponent<UITexture>().mainTexture = Tex_new;
			Tex_new = null;
			
		}
		
	}
	
	void Update () 
	{
		
		if (V_stepper >= 0)
		{
			V_stepper--;
		}
		// Idle at -1; the restore is queued only on the frame the count reaches 0.
		if (V_stepper == 0)
		{
			Tex_new = Tex_off;
		}
		
	}
	
	void OnPress (bool pressed)
	{
			
		if (pressed)
		{
			transform.parent.GetComponent<SeqPad_Scr>().Clear ();
			Tex_new = Tex_on;
			V_stepper = 10;
		}
			
	}

}
