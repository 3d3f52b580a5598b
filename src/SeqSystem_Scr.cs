/*
 * Runs a step sequencer: B_step marks which sound row plays at each step, with per-cell volume,
 * pitch and pan, and V_snds maps each row to a clip in Snds. FixedUpdate advances one step every
 * 60/BPM seconds and plays each marked row through a pool of SeqSounder_Scr objects used in turn.
 * SeqSignal drives the step clock, and the FX properties map control positions onto components of
 * the Main Camera.
 */
using UnityEngine;
using System;

public class SeqSystem_Scr : MonoBehaviour {
	
	/// <summary>
	/// The grids are indexed [row, step]: Max_X sound rows by Max_Y step positions.
	/// </summary>
	const int Max_X = 16;
	const int Max_Y = 16;
	
	public bool isClearSave;
	
	public bool isLoaded;
	
	public GameObject Prefab_sounder;
	int V_cur_snd;
	
	/////////////////////////////////////////////
	public bool isReady;
	
	public int V_max_steps = 16;
	/// <summary>
	/// Time.time at which the current step began, or -1 while stopped. V_div_timer holds the time
	/// already spent in a step when signal 3 suspends the clock, or -1.
	/// </summary>
	float V_ThisStep_tmr = -1.0f;
	float V_div_timer = -1.0f;
	/// <summary>
	/// Seconds per step; only the V_BPM_sv setter sets it.
	/// </summary>
	float V_Step_tmr;
	int V_step = -1;
	int V_BPM = 120;
	
	public int V_max_sounders = 15;
	
	public AudioClip[] Snds = new AudioClip[60];
	public string[] Str_snds = new string[60];
	
	GameObject[] Obj_snds = new GameObject[1];
	
	[HideInInspector]
	public int[] V_snds = new int[Max_X];
	
	[HideInInspector]
	public bool[,] B_step = new bool[Max_X, Max_Y];
	[HideInInspector]
	public float[,] V_step_vol = new float[Max_X, Max_Y];
	[HideInInspector]
	public float[,] V_step_pitch = new float[Max_X, Max_Y];
	[HideInInspector]
	public float[,] V_step_pan = new float[Max_X, Max_Y];
	AudioClip[] Snd_step = new AudioClip[16];
	
	string[] Str_name = new string[16];
	string[] Str_file = new string[16];
	
	
	Vector2 V_reverb = new Vector2(0,0);
	Vector2 V_delay = new Vector2(0,0);
	Vector2 V_filter = new Vector2(0,0);
	
	
	public int V_step_sv{
		get{
			return V_step;
		}
	}
	
	public int V_BPM_sv{
		get{
			return V_BPM;
		}
		set{
			// While running, the step clock restarts from now, so the next step comes one new
			// interval after the change; e.g. 120 BPM gives 0.5 s per step.
			if (V_ThisStep_tmr >= 0){
				V_ThisStep_tmr = Time.time;
			}
			V_BPM = value;
			V_Step_tmr = 1.0f*60.0f/V_BPM;
		}
	}
	
	public int GetBool(int i){
		if (V_step == -1){
			return -1;
		}
		
		if (B_step[i, V_step]){
			return 1;
		}else{
			return 0;
		}
	}
	
	public float V_ThisStep_tmr_sv{
		get{
			return V_ThisStep_tmr;
		}
		set{
			V_ThisStep_tmr = value;
		}
	}
	
	void Awake () {
		for (int i = 0; i < Str_snds.Length; i++){
			Str_snds[i] = Localization.Get(Str_snds[i]);
		}
		
		if (isClearSave){
			PlayerPrefs.DeleteAll();
		}
		
		System.Array.Resize<GameObject>(ref Obj_snds, V_max_sounders);
		for (int i = 0; i < V_max_sounders; i++){
			GameObject NewSounder = (GameObject)GameObject.Instantiate(Prefab_sounder);
			NewSounder.transform.parent = this.transform;
			NewSounder.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			NewSounder.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			Obj_snds[i] = NewSounder;
		}
		
		if (!isLoaded){
			for (int ij = 0; ij < Max_X; ij++){
				for (int ij2 = 0; ij2 < Max_Y; ij2++){
					V_step_vol[ij, ij2] = 1.0f;
					V_step_pitch[ij, ij2] = 1.0f;
					V_step_pan[ij, ij2] = 0.0f;
				}
			}
		}
		
		
		
		isReady = true;
		
		
	}
	
	void FixedUpdate () {
		if (V_ThisStep_tmr > 0){
			// The timer advances by one interval instead of resetting to now, so the steps keep to
			// the tempo. At 120 BPM started at t = 10, step 0 fires at 10.5 and the next check is
			// for 11.
			if (Time.time-V_ThisStep_tmr >= V_Step_tmr){
				V_step++;
				// V_max_steps must not exceed Max_Y, the size of the step index.
				if (V_step == V_max_steps){
					V_step = 0;
				}
				
				for (int i = 0; i < Max_X; i++){
					if (B_step[i,V_step]){
						PlaySound(i, V_step);
					}
				}
				V_ThisStep_tmr += V_Step_tmr;
			}
		}
	}
	
	public int GetMaxIn (bool isPositions = true){
		if (isPositions){
			return Max_Y;
		}else{
			return Max_X;
		}
	}
	
	/// <summary>
	/// Signal 0 starts timing from now. Other values below 3 stop it; of these, 1 and 2 reset the
	/// step to -1, and 1 also switches the lamps off. Signal 3 stores the time spent in the current
	/// step and then acts as 1. Signal 4, if a time was stored, restarts with the clock backdated
	/// by that time: at 120 BPM, a stored 0.2 s makes the next step fire 0.3 s later.
	/// </summary>
	public void SeqSignal (int num){
		if (num == 0){ //Start!
			V_ThisStep_tmr = Time.time;
		}else if (num <= 2){ //Stop and Break!
			V_ThisStep_tmr = -1.0f;
			if (num == 2){ //Break!
				V_step = -1;
			}
		}else if (num == 3){ //Part!
			if (V_ThisStep_tmr == -1.0f){
				V_div_timer = -1.0f;
			}else{
				V_div_timer = Time.time - V_ThisStep_tmr;
			}
			SeqSignal(1);
		}else if (num == 4 && V_div_timer != -1.0f){ //Unpart!
			SeqSignal(0);
			V_ThisStep_tmr = Time.time-V_div_timer;
		}
		
		if (num == 1){ //Pause!
			V_step = -1;
			GameObject[] ArrLamps = GameObject.FindGameObjectsWithTag("Lamps");
			for (int i = 0; i < ArrLamps.Length; i++){
				ArrLamps[i].GetComponent<UITexture>().mainTexture = GameObject.Find("LampAnchor").GetComponent<SeqLampAnchor_Scr>().Tex_lamp_off;
			}
		}
	}
	
	/// <summary>
	/// A negative y plays the row's clip with neutral settings; otherwise the cell's settings
	/// apply. Rows whose V_snds entry is negative stay silent. The pool index wraps, so with 15
	/// sounders the 16th sound reuses the first.
	/// </summary>
	void PlaySound(int x, int y){
		if (V_snds[x] >= 0){
			
			if (y < 0){
				Obj_snds[V_cur_snd].GetComponent<SeqSounder_Scr>().ScrPlay(Snds[V_snds[x]], 1.0f, 1.0f, 0.0f);
			}else{
				Obj_snds[V_cur_snd].GetComponent<SeqSounder_Scr>().ScrPlay(Snds[V_snds[x]], V_step_vol[x,y], V_step_pitch[x,y], V_step_pan[x,y]);
			}
			
			V_cur_snd++;
			if (V_cur_snd == V_max_sounders){
				V_cur_snd = 0;
			}
		}
		
	}
	
	/// <summary>
	/// The format is the on flag, then volume, pitch and pan times 100 truncated to integers, each
	/// followed by '_'; e.g. on, 1.0, 1.25, -0.5 gives "1_100_125_-50_".
	/// </summary>
	public string SaveCodding(int i, int j){
		
		string ReturningString = string.Empty;
		
		if (B_step[i,j]){
			ReturningString += "1_";
		}else{
			ReturningString += "0_";
		}
		
		ReturningString += ((int)(V_step_vol[i,j]*100.0f));
		ReturningString += "_";
		ReturningString += ((int)(V_step_pitch[i,j]*100.0f));
		ReturningString += "_";
		ReturningString += ((int)(V_step_pan[i,j]*100.0f));
		ReturningString += "_";
		
		return ReturningString;
	}
	
	/// <summary>
	/// Reads the four fields SaveCodding writes. Every field needs its trailing '_' and must parse
	/// as an integer, and any flag other than 1 means off.
	/// </summary>
	public void LoadCodding(string Str, int i, int j){
		int Cur = 0;
		
		string StrRet = string.Empty;
		
		for (; Str[Cur] != '_'; Cur++){
			StrRet += Str[Cur];
		}
		Cur++;
		
		if (Convert.ToInt32(StrRet) == 1){
			B_step[i,j] = true;
		}else{
			B_step[i,j] = false;
		}
		
		StrRet = string.Empty;
		for (; Str[Cur] != '_'; Cur++){
			StrRet += Str[Cur];
		}
		Cur++;
		
		V_step_vol[i,j] = Convert.ToInt32(StrRet)/100.0f;
		
		StrRet = string.Empty;
		for (; Str[Cur] != '_'; Cur++){
			StrRet += Str[Cur];
		}
		Cur++;
		
		V_step_pitch[i,j] = Convert.ToInt32(StrRet)/100.0f;
		
		StrRet = string.Empty;
		for (; Str[Cur] != '_'; Cur++){
			StrRet += Str[Cur];
		}
		Cur++;
		
		V_step_pan[i,j] = Convert.ToInt32(StrRet)/100.0f;
		
		isLoaded = true;
	}
	
	public void LoadDef (int i, int j){
		B_step[i,j] = false;
		V_step_vol[i,j] = 1.0f;
		V_step_pitch[i,j] = 1.0f;
		V_step_pan[i,j] = 0.0f;
	}
	
	/// <summary>
	/// While the clock runs on a valid step, a pad hit is also recorded into the current step, so
	/// it repeats on later loops.
	/// </summary>
	public void PadPlay (int Num){
		PlaySound(Num, V_step);
		if (V_step != -1 && V_ThisStep_tmr >= 0.0f){
			B_step[Num, V_step] = true;
		}
	}
	
	public void PadClear (int Num){
		for (int i = 0; i < Max_Y; i++){
			B_step[Num, i] = false;
		}
	}
	
	public string GetPadLabel (int num){
		if (V_snds[num] >= 0){
			return Str_snds[V_snds[num]];
		}else{
			return string.Empty;
		}
	}
	
	public void PlaySnd (int V_num){
		PlaySound(V_num, -1);
	}
	
	public void PlaySndNum (int V_num){
		if (V_num >= 0){
			
			Obj_snds[V_cur_snd].GetComponent<SeqSounder_Scr>().ScrPlay(Snds[V_num], 1.0f, 1.0f, 0.0f);
			
			V_cur_snd++;
			if (V_cur_snd == V_max_sounders){
				V_cur_snd = 0;
			}
		}
	}
	
	public Vector2 V_FX_reverb_sv{
		get{
			return V_reverb;
		}
		set{
			V_reverb = value;
			// Only magnitudes count: x = -0.5 gives a reverb delay of 0.1 s.
			float x = Mathf.Abs(value.x);
			float y = Mathf.Abs(value.y);
			GameObject.Find("Main Camera").GetComponent<SEF_reverb>().delaySeconds = x*0.2f;//0.2
			GameObject.Find("Main Camera").GetComponent<SEF_reverb>().decay = y*0.3f;//0.3
		}
	}
	
	public Vector2 V_FX_delay_sv{
		get{
			return V_delay;
		}
		set{
			V_delay = value;
			float x = Mathf.Abs(value.x);
			float y = Mathf.Abs(value.y);
			
			GameObject.Find("Main Camera").GetComponent<SEF_delay>().sampesInDelay = (int)(x*80);
			GameObject.Find("Main Camera").GetComponent<SEF_delay>().delayBlend = y*0.75f;
		}
	}
	
	public Vector2 V_FX_filter_sv{
		get{
			return V_filter;
		}
		set{
			V_filter = value;
			float x = value.x;
			float y = value.y;
			// Intensity y maps to -0.1..1.1 before doubling and clamping to 0..2: 0 at the bottom,
			// 1 at the centre and 2 at the top.
			float Freq = y*0.6f+0.5f;
			
			// x crossfades three bands. Low is full below -0.5, Mid within ±0.2 and High above
			// 0.5, each falling linearly to 0 (Mid reaches 0 at ±0.7). With x = 0.3 and y = 0,
			// this sends (0, 0.8, 0.6).
			float Low = 0.0f;
			if (x < -0.5f){
				Low = 1.0f;
			}else{
				if (x < 0.0f){
					Low = -x/0.5f;
				}
			}
			
			float Mid = 0.0f;
			if (Mathf.Abs(x) < 0.2f){
				Mid = 1.0f;
			}else{
				if (Mathf.Abs(x) < 0.7f){
					Mid = 1.0f-(Mathf.Abs(x)-0.2f)/0.5f;
				}
			}
			
			
			float High = 0.0f;
			if (x > 0.5f){
				High = 1.0f;
			}else{
				if (x > 0.0f){
					High = x/0.5f;
				}
			}
			
			
			
			Freq *= 2.0f;
			
			if (Freq < 0){
				Freq = 0;
			}
			if (Freq > 2){
				Freq = 2;
			}
			
			GameObject.Find("Main Camera").GetComponent<Eqv_Scr>().V_eqv2 = new Vector3(Freq*Low, Freq*Mid, Freq*High);
		}
	}
	
}
