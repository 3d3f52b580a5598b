/*
 * Fades the first child's UIWidget in or out by 0.1 alpha per frame. When it becomes fully opaque,
 * it loads scene index Scene, stops the fade for -1, or quits for any other negative value. After
 * a 20-frame cooldown and while fully transparent, Escape sends the pending back action as a
 * message to this object, or fades toward SceneBack if none is pending. In level 2, open record or
 * preset panels or a switched button choose the back action first.
 */
using UnityEngine;

public class BlackPanelScr : MonoBehaviour {
	
	private int Scene;
	private string Str_action_back = "";
	private string Str_action = "";
	
	private bool isActive;
	/// <summary>
	/// Frames to count down before Escape is read again; reset to 20 after each press.
	/// </summary>
	private int V_timer = 20;
	
	public int SceneBack = 1;
	
	
	public GameObject Obj_rec;
	public GameObject Obj_preset;
	public GameObject Obj_but;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (isActive == true)
		{
			
			// Ten 0.1 steps take alpha from 0 to 1, so a fade lasts about ten frames, clamped at
			// 1.
			if (transform.GetChild(0).GetComponent<UIWidget>().alpha < 1f)
			{
				transform.GetChild(0).GetComponent<UIWidget>().alpha += 0.1f;
				if (transform.GetChild(0).GetComponent<UIWidget>().alpha >= 1f)
				{
					transform.GetChild(0).GetComponent<UIWidget>().alpha = 1f;
					if (Str_action == ""){
						Debug.Log(Scene);
						if (Scene >= 0) Application.LoadLevel(Scene);
						else if (Scene == -1) {isActive = false;}
						else {Application.Quit();}
					}						
					else {gameObject.SendMessage(Str_action, SendMessageOptions.DontRequireReceiver);}
				}
			}
			
		}
		else
		{
			
			if (transform.GetChild(0).GetComponent<UIWidget>().alpha > 0f) 
			{
				transform.GetChild(0).GetComponent<UIWidget>().alpha -= 0.1f;
				if (transform.GetChild(0).GetComponent<UIWidget>().alpha <= 0f) 
				{
					transform.GetChild(0).GetComponent<UIWidget>().alpha = 0f;
					
				}
			}
			
		}
		if (V_timer > 0)
		{
			V_timer--;
		}
		else
		{
			// Escape is ignored while a fade is running or the panel is still visible.
			if (isActive == false && transform.GetChild(0).GetComponent<UIWidget>().alpha == 0f)
			{
				if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("escape"))
				{
					
					if (Application.loadedLevel == 2)
					{
						if (Obj_rec.GetComponent<UIWidget>().alpha > 0f) 
						{
							Str_action_back = "StopRec";
						}
						if (Obj_preset.GetComponent<UIWidget>().alpha > 0f) 
						{
							Str_action_back = "StopPreset";
						}
						// This check runs last, so it overrides the record and preset choices; its
						// non-empty value stops Escape from fading to SceneBack.
						if (Obj_but.GetComponent<UITexture>().mainTexture != Obj_but.GetComponent<PanelSwitcher>().Tex_on) 
						{
							Str_action_back = "asd";
							Obj_but.SendMessage ("OnPress", true, SendMessageOptions.DontRequireReceiver);
						}
					}
					
					
					if (Str_action_back != "")
					{
						gameObject.SendMessage (Str_action_back, SendMessageOptions.DontRequireReceiver);	
						// Cleared so the action fires once; the next Escape falls back to
						// SceneBack unless a new action is set.
						Str_action_back = "";
					}
					else
					{
						Scene = SceneBack;
						isActive = true;
					}
					Debug.Log("BackB");
					V_timer = 20;
				}
			}
		}
	}
	
	public void GoToScene (int NewScene)
	{
		Scene = NewScene;
		isActive = true;
	}
	
	/// <summary>
	/// Sets the message name sent to this object on the next Escape.
	/// </summary>
	public void SetBackAction (string NewBackAction)
	{
		Str_action_back = NewBackAction;
	}
}
