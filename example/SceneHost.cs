// The host's part of the start: builds level 2 out of the project's classes, as the scene would, and turns
// typed lines into the user's touches, keys and the calls that the scene wires to its controls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class SceneHost
{
	/// <summary>
	/// Objects that Drag moves along with the pointer. Load clears the list and Build refills it
	/// with the FX pad and the two viewport corners, so it never keeps objects from an earlier
	/// build.
	/// </summary>
	readonly List<GameObject> Obj_draggable = new List<GameObject>();
	/// <summary>
	/// The object held since the last Press. Release sets it back to null. Drag moves it only while
	/// it is also in Obj_draggable.
	/// </summary>
	GameObject Obj_pressed;
	/// <summary>
	/// The last object pressed. Release keeps it, so a UIInput stays focused for typing. It is
	/// dropped only when Press goes to a different object, which first gets OnSelect(false).
	/// </summary>
	GameObject Obj_selected;

	/// <summary>
	/// The data path and the level hook are set before Load(2), so they are already in place when
	/// Build and AwakeAll run.
	/// </summary>
	public SceneHost(string dataPath)
	{
		Application.persistentDataPath = dataPath;
		Application.onLoadLevel = Load;
		Engine.Reset();
		Load(2);
	}

	/// <summary>
	/// Looked up by name on each use, so it follows a rebuilt scene. Once "UI Root" is gone, Get
	/// returns null and GetComponent throws a NullReferenceException, which Run reports.
	/// </summary>
	public SeqSystem_Scr Seq => Get("UI Root").GetComponent<SeqSystem_Scr>();

	void Load(int level)
	{
		// Cleared before the level check, so a level other than 2 leaves no draggable objects
		// behind.
		Obj_draggable.Clear();
		if (level != 2)
		{
			Console.WriteLine("Level " + level + " is not in this project: the scene has ended");
			return;
		}
		// Build runs before AwakeAll, so every object exists and every field set in Build is
		// filled before any component wakes.
		Application.loadedLevel = 2;
		Build();
		Engine.AwakeAll();
	}

	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		// A null parent makes a root object. The position is local, in the parent's units.
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		// If the parent is not in Engine.objects, the new child is also handed to MakeAsset. Build
		// depends on this for parts added to a prefab after Asset, such as Play under SoundRow.
		if (parent != null && !Engine.objects.Contains(parent)) Engine.MakeAsset(go);
		return go;
	}

	/// <summary>
	/// tex is used only when the widget is a UITexture; any other widget type ignores it. With no
	/// tex, the texture stays null.
	/// </summary>
	static T Widget<T>(GameObject go, int width, int height, Texture tex = null) where T : UIWidget, new()
	{
		T w = go.AddComponent<T>();
		w.width = width;
		w.height = height;
		if (w is UITexture t) t.mainTexture = tex;
		return w;
	}

	static UILabel Label(GameObject parent, string name, string text)
	{
		UILabel l = Widget<UILabel>(Make(name, parent), 100, 30);
		l.text = text;
		return l;
	}

	static GameObject Asset(GameObject go)
	{
		Engine.MakeAsset(go);
		return go;
	}

	/// <summary>
	/// The button's texture is the button's own object and starts with the off texture. The _o
	/// fields get the same textures as Tex_on and Tex_dis.
	/// </summary>
	static SeqSpisokSaveB_Scr ListButton(string name, GameObject parent, GameObject spisok, Texture on, Texture off, Texture dis)
	{
		GameObject go = Make(name, parent);
		Widget<UITexture>(go, 100, 40, off);
		SeqSpisokSaveB_Scr b = go.AddComponent<SeqSpisokSaveB_Scr>();
		b.Obj_spisok = spisok;
		b.Obj_tex = go;
		b.Tex_on = b.Tex_on_o = on;
		b.Tex_dis = b.Tex_dis_o = dis;
		return b;
	}

	/// <summary>
	/// A root object, not parented. Its child named "Label" is the one the preset row's rename
	/// field finds by name below.
	/// </summary>
	static GameObject ListRow(string name)
	{
		GameObject row = Make(name, null);
		Widget<UIWidget>(row, 300, 40);
		row.AddComponent<SeqSpisokElement_Scr>();
		row.AddComponent<SeqSpisokDrag_Scr>();
		Label(row, "Label", "");
		return row;
	}

	void Build()
	{
		Texture Tex_off = new Texture("off"), Tex_on = new Texture("on"), Tex_dis = new Texture("disabled");
		string[] Str_snds = { "Kick", "Snare", "HiHat", "Clap", "Tom", "Crash", "Ride", "Perc" };
		// Each clip is 11025 mono samples at 44100 Hz, so 0.25 s of silence. The clip command can
		// replace any of them by index.
		AudioClip[] Snds = Array.ConvertAll(Str_snds, s => AudioClip.Create(s, 11025, 1, 44100, false, false));

		GameObject cam = Make("Main Camera", null);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<SEF_reverb>();
		cam.AddComponent<SEF_delay>();
		cam.AddComponent<SEF_Equalizer>();
		cam.AddComponent<Eqv_Scr>();

		GameObject root = Make("UI Root", null);
		// 360 UI units make one world unit. Drag divides by this scale to turn a world move back
		// into local units.
		root.transform.localScale = new Vector3(1 / 360f, 1 / 360f, 1);
		SeqSystem_Scr sys = root.AddComponent<SeqSystem_Scr>();
		sys.Snds = Snds;
		sys.Str_snds = Str_snds;
		sys.Prefab_sounder = Asset(Make("Sounder", null));
		sys.Prefab_sounder.AddComponent<AudioSource>();
		sys.Prefab_sounder.AddComponent<SeqSounder_Scr>();

		GameObject lamps = Make("LampAnchor", root, 0, 300);
		Widget<UIWidget>(lamps, 800, 20);
		SeqLampAnchor_Scr lampAnchor = lamps.AddComponent<SeqLampAnchor_Scr>();
		lampAnchor.Tex_lamp_off = new Texture("lamp_off");
		lampAnchor.Tex_lamp_on = new Texture("lamp_on");
		lampAnchor.Prefab_lamp = Asset(Make("Lamp", null));
		lampAnchor.Prefab_lamp.tag = "Lamps";
		Widget<UITexture>(lampAnchor.Prefab_lamp, 20, 20);

		// The chooser and its rows.
		GameObject soundRow = Asset(ListRow("SoundRow"));
		GameObject play = Make("Play", soundRow, 120);
		Widget<UITexture>(play, 30, 30, Tex_off);
		play.AddComponent<SeqSpisokDrag_Scr>().V_obj_depth = 1;
		play.AddComponent<SeqSpisokPlaySnd_Scr>().Tex_on = Tex_on;

		GameObject presetRow = Asset(ListRow("PresetRow"));
		GameObject field = Make("Field", Make("Rename", presetRow, 100));
		UIInput rename = field.AddComponent<UIInput>();
		// The field writes into the row's own label, so the typed name shows in the row.
		rename.label = presetRow.transform.FindChild("Label").GetComponent<UILabel>();
		field.AddComponent<InputDrag_scr>();

		GameObject setter = Make("PresetSetter", root, 0, 0);
		Widget<UIWidget>(setter, 400, 500).alpha = 0;
		GameObject spisok = Make("SpisokPanel", setter);
		spisok.AddComponent<UIPanel>().height = 300;
		SeqSpisok_Scr list = spisok.AddComponent<SeqSpisok_Scr>();
		list.Obj_Upper = Make("Upper", spisok);
		list.Obj_downer = Make("Downer", spisok);
		Widget<UIWidget>(list.Obj_Upper, 300, 10);
		Widget<UIWidget>(list.Obj_downer, 300, 10);
		list.Obj_main_label = Label(setter, "MainLabel", "").gameObject;
		ListButton("CancelButton_spisok", Make("PanelBG", setter), spisok, Tex_on, Tex_off, Tex_dis).isCancel = true;
		ListButton("LoadButton_spisok", setter, spisok, Tex_on, Tex_off, Tex_dis).isLoad = true;
		GameObject save = ListButton("SaveButton_spisok", setter, spisok, Tex_on, Tex_off, Tex_dis).gameObject;
		UILabel saved = Label(save, "label", "Saved");
		saved.alpha = 0;
		saved.gameObject.AddComponent<TweenAlpha>();
		saved.gameObject.AddComponent<TweenPosition>();

		// The panels that the main buttons switch.
		GameObject seqPanel = Make("SeqPanel", root);
		GameObject pads = Make("Pads", seqPanel, 0, 20);
		Widget<UIWidget>(pads, 400, 400);
		SeqPadAnchor_Scr padAnchor = pads.AddComponent<SeqPadAnchor_Scr>();
		// 4 by 4 gives 16 pads, the same count as the 16 sounds each preset sets below.
		padAnchor.Vnum_X = padAnchor.Vnum_Y = 4;
		padAnchor.Prefab_PAD = Asset(Make("Pad", null));
		Widget<UITexture>(padAnchor.Prefab_PAD, 90, 90, Tex_off);
		SeqPad_Scr pad = padAnchor.Prefab_PAD.AddComponent<SeqPad_Scr>();
		pad.Tex_on = Tex_on;
		pad.Tex_dis = Tex_dis;
		pad.Obj_prefab = soundRow;
		Label(padAnchor.Prefab_PAD, "Label", "");
		GameObject clear = Make("Clear", padAnchor.Prefab_PAD, -30, -30);
		Widget<UITexture>(clear, 20, 20, Tex_off);
		SeqPadClear_Scr clearScr = clear.AddComponent<SeqPadClear_Scr>();
		clearScr.Obj_tex = clear;
		clearScr.Tex_on = Tex_on;
		GameObject edit = Make("Edit", padAnchor.Prefab_PAD, 30, -30);
		Widget<UITexture>(edit, 20, 20, Tex_off);
		SeqPadEdit_Scr editScr = edit.AddComponent<SeqPadEdit_Scr>();
		editScr.Obj_tex = edit;
		editScr.Tex_on = Tex_on;

		GameObject sliders = Make("SlidersAnchor", seqPanel, 0, -250);
		Widget<UIWidget>(sliders, 800, 100);
		SlidersAnchor_Scr slidersAnchor = sliders.AddComponent<SlidersAnchor_Scr>();
		slidersAnchor.Prefab_slider = Asset(Make("Slider", null));
		UISlider stepSlider = slidersAnchor.Prefab_slider.AddComponent<UISlider>();
		// The value is set while onChange is still null, so Build sends no ForSlider. Each later
		// change sends ForSlider to the slider's object.
		stepSlider.value = 1;
		stepSlider.onChange = "ForSlider";
		slidersAnchor.Prefab_slider.AddComponent<SeqSlider_Scr>();
		list.Obj_settings = sliders;

		GameObject fxPanel = Make("FXPanel", root);
		GameObject area = Make("FXArea", fxPanel);
		Widget<UIWidget>(area, 400, 400);
		GameObject fxPad = Make("FXPad", area);
		Widget<UIWidget>(fxPad, 60, 60);
		FXSquer_Scr squer = fxPad.AddComponent<FXSquer_Scr>();
		squer.Obj_fx = Make("FXMarker", area);
		Widget<UIWidget>(squer.Obj_fx, 60, 60);
		Obj_draggable.Add(fxPad);
		string[] Str_fx = { "FXReverb", "FXDelay", "FXFilter" };
		for (int i = 0; i < 3; i++)
		{
			// Placed at x = -150, 0 and 150 with y 250. Only the first, reverb, starts on.
			FXSwitcher_Scr sw = Make(Str_fx[i], fxPanel, -150 + 150 * i, 250).AddComponent<FXSwitcher_Scr>();
			sw.Obj_panel = fxPad;
			sw.V_seting = i;
			sw.isStart = i == 0;
			sw.Col_on = new Color(1, 0.8f, 0, 1);
			sw.Col_off = new Color(0.5f, 0.5f, 0.5f, 1);
			// Substring(2) drops "FX", giving "Reverb", "Delay" and "Filter".
			Label(sw.gameObject, "Label", Str_fx[i].Substring(2));
		}

		GameObject eqPanel = Make("EqPanel", root);
		Equalizer_Scr eq = eqPanel.AddComponent<Equalizer_Scr>();
		// The fields are assigned inside the array initializer, so the array and Equalizer_Scr
		// hold the same three objects, at x -100, 0 and 100.
		GameObject[] bands = { eq.Obj_min = Make("Low", eqPanel, -100), eq.Obj_mid = Make("Mid", eqPanel), eq.Obj_max = Make("High", eqPanel, 100) };
		foreach (GameObject band in bands) band.AddComponent<UISlider>().value = 0.5f;

		GameObject[] panels = { seqPanel, fxPanel, eqPanel };
		string[] Str_buttons = { "SeqButton", "FXButton", "EqButton" };
		PanelSwitcher mainButton = null;
		for (int i = 0; i < 3; i++)
		{
			// Stacked at x -550 with y = 200, 100 and 0.
			GameObject b = Make(Str_buttons[i], root, -550, 200 - 100 * i);
			b.tag = "mainbuttons";
			Widget<UITexture>(b, 80, 80, Tex_off);
			PanelSwitcher ps = b.AddComponent<PanelSwitcher>();
			ps.Obj_panel = panels[i];
			ps.Tex_on = Tex_on;
			ps.isStart = i == 0;
			ps.Obj_alpha = i == 1 ? fxPad : null;
			// Keeps the first button, SeqButton, which the black panel gets later.
			mainButton = mainButton ?? ps;
		}

		GameObject bpm = Make("DopField", Make("ParButtonBPM", root, 450, 250));
		UIInput bpmInput = bpm.AddComponent<UIInput>();
		// The label starts at "120". On return, the UIInput sends SetBPM to this same object,
		// where SeqBPMinput_Scr sits.
		bpmInput.label = Label(bpm, "Label", "120");
		bpmInput.onSubmit = "SetBPM";
		SeqBPMinput_Scr bpmScr = bpm.AddComponent<SeqBPMinput_Scr>();
		bpmScr.V_min = 40;
		bpmScr.V_max = 240;

		GameObject presetButton = Make("PresetButton", Make("ParButtonSTYLE", root, 450, 150));
		SeqPresetSetter_Scr presets = presetButton.AddComponent<SeqPresetSetter_Scr>();
		Label(presetButton, "Label", "");
		presets.Str_save_name = "PresetName";
		presets.Str_save_isSave = "PresetSaved";
		presets.Str_save_m = "PresetSnd";
		presets.Str_save_mm = "PresetStep";
		presets.Str_save_last = "PresetLast";
		presets.Obj_panel = setter;
		presets.Obj_spisok = spisok;
		presets.Obj_prefab = presetRow;
		string[] Str_presets = { "Basic", "Dubstep", "Empty kit" };
		presets.Obj_presets = new GameObject[Str_presets.Length];
		for (int i = 0; i < Str_presets.Length; i++)
		{
			GameObject p = presets.Obj_presets[i] = Asset(Make("Preset" + i, null));
			p.AddComponent<UILabel>().text = Str_presets[i];
			SeqPreset_Scr data = p.AddComponent<SeqPreset_Scr>();
			data.Str_name = Str_presets[i];
			// Basic gives pads 0..7 sounds 0..7 and pads 8..15 the value -1. Dubstep gives
			// (a+3)%8, so pad 0 gets 3, pad 5 gets 0 and pad 15 gets 2. Empty kit gives -1
			// everywhere.
			for (int a = 0; a < 16; a++) data.V_snd[a] = i == 0 ? (a < 8 ? a : -1) : i == 1 ? (a + 3) % 8 : -1;
		}

		GameObject playButton = Make("PlayButton", root, 450, 50);
		Widget<UITexture>(playButton, 80, 80, Tex_off);
		SeqPlay_Scr playScr = playButton.AddComponent<SeqPlay_Scr>();
		playScr.Tex_on = Tex_on;
		playScr.isPause = true;
		playScr.bkg = Make("PlayBkg", root);
		playScr.bkg.AddComponent<TextureAnchorerScr>().forCustom = true;

		GameObject metronome = Make("Metronome", root, 450, -50);
		Widget<UITexture>(metronome, 80, 80, Tex_off);
		metronome.AddComponent<SeqMetronome_Scr>().Tex_on = new[] { new Texture("tick_1"), new Texture("tick_2") };
		// 2205 samples at 44100 Hz is 0.05 s.
		metronome.AddComponent<AudioSource>().clip = AudioClip.Create("Tick", 2205, 1, 44100, false, false);

		// The recordings window, its list and the recorder.
		GameObject recWindow = Make("RecWindow", root);
		// The window starts invisible. RecButton plays the fade forward, 0 to 1 in 0.2 s.
		// BackButton plays it backward toward 0.
		Widget<UIWidget>(recWindow, 500, 500).alpha = 0;
		TweenAlpha fade = recWindow.AddComponent<TweenAlpha>();
		fade.from = 0;
		fade.duration = 0.2f;
		UIPlayTween back = Make("BackButton", Make("UpperPanel", recWindow, 0, 230)).AddComponent<UIPlayTween>();
		back.tweenTarget = recWindow;
		back.forward = false;
		GameObject recList = Make("RecList", recWindow);
		recList.AddComponent<UIPanel>().height = 400;
		RecPanel_Scr recPanel = recList.AddComponent<RecPanel_Scr>();
		recPanel.Prefab_element = Asset(Make("RecRow", null));
		Widget<UIWidget>(recPanel.Prefab_element, 400, 60);
		recPanel.Prefab_element.AddComponent<RecElement_Scr>();
		recPanel.Prefab_element.AddComponent<AudioSource>();
		recPanel.Prefab_element.AddComponent<RecDrag_Scr>();
		Label(recPanel.Prefab_element, "Label", "");
		Make("Slider", recPanel.Prefab_element, 0, -20).AddComponent<UISlider>();
		string[] Str_recbut = { "PlayBut", "DelBut" };
		for (int i = 0; i < 2; i++)
		{
			// PlayBut at x 150 with Num 1, DelBut at x 190 with Num 2.
			GameObject b = Make(Str_recbut[i], recPanel.Prefab_element, 150 + 40 * i);
			b.AddComponent<RecDrag_Scr>().V_obj_depth = 1;
			RecElementBut_Scr but = b.AddComponent<RecElementBut_Scr>();
			but.Obj = recPanel.Prefab_element;
			but.Num = i + 1;
		}
		Make("Recorder", recWindow, 0, -230).AddComponent<MicrophoneRecord>().Obj_spisok = recList;
		UIPlayTween open = Make("RecButton", root, -550, -150).AddComponent<UIPlayTween>();
		open.tweenTarget = recWindow;

		// The black overlay, its scene buttons, a click sound and a viewport camera.
		GameObject black = Make("BlackPanel", root);
		Widget<UIWidget>(Make("Black", black), 1280, 720).alpha = 0;
		BlackPanelScr blackScr = black.AddComponent<BlackPanelScr>();
		blackScr.Obj_rec = recWindow;
		blackScr.Obj_preset = setter;
		blackScr.Obj_but = mainButton.gameObject;
		black.AddComponent<BlackPanel_dop>();
		string[] Str_goto = { "MenuButton", "RestartButton", "QuitButton" };
		// Of these values, only 2 is a level that Load builds.
		int[] V_goto = { 1, 2, -2 };
		for (int i = 0; i < 3; i++)
		{
			BlackPanel_GoTo go = Make(Str_goto[i], root, -400 + 100 * i, -320).AddComponent<BlackPanel_GoTo>();
			go.Obj_black = black;
			go.SceneNum = V_goto[i];
		}
		GameObject click = Make("ClickButton", root, 0, -320);
		click.AddComponent<PlaySoundScr>();
		click.AddComponent<AudioSource>().clip = AudioClip.Create("Click", 2205, 1, 44100, false, false);
		UIViewport viewport = Make("ViewportCamera", null).AddComponent<UIViewport>();
		viewport.gameObject.AddComponent<Camera>();
		// The corners span 640 by 360 UI units, which is about 1.78 by 1 world unit under the
		// root's scale. Both corners can be dragged.
		viewport.topLeft = Make("ViewTL", root, -320, 180).transform;
		viewport.bottomRight = Make("ViewBR", root, 320, -180).transform;
		Obj_draggable.Add(viewport.topLeft.gameObject);
		Obj_draggable.Add(viewport.bottomRight.gameObject);
	}

	// A path of names from any object's name down; a number picks a child by its index.
	public GameObject Get(string path)
	{
		// The first part matches the first object in Engine.objects with that name, so repeated
		// names such as "Label" give the earliest one. A part made only of digits is always read
		// as an index, so "SeqPanel/0" gives Pads. A missing name or an index out of range ends
		// the walk with null.
		string[] parts = path.Split('/');
		Transform t = Engine.objects.Find(o => o.name == parts[0])?.transform;
		for (int i = 1; t != null && i < parts.Length; i++)
			t = int.TryParse(parts[i], out int n) ? (n < t.childCount ? t.GetChild(n) : null) : t.FindChild(parts[i]);
		return t?.gameObject;
	}

	public void Frames(int count)
	{
		// Stops early once Application.quit is set.
		for (int i = 0; i < count && !Application.quit; i++) Engine.Step();
	}

	/// <summary>
	/// Rounds to even. With a deltaTime of 0.02, "wait 0.25" gives 12.5 and so 12 frames. A
	/// negative time runs no frame.
	/// </summary>
	public void Wait(float seconds) => Frames((int)Math.Round(seconds / Time.deltaTime));

	// NGUI's part: the pointer goes to the object, which gets OnPress(true) and is selected.
	public void Press(string path)
	{
		// An unknown path gives null here, and the next line throws; Run reports it.
		GameObject go = Get(path);
		Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
		Input.mouseHeld = true;
		// A re-press of the selected object sends no OnSelect(false). A press elsewhere deselects
		// the old object before the new one gets OnPress and OnSelect.
		if (Obj_selected != null && Obj_selected != go) Obj_selected.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
		Obj_pressed = Obj_selected = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		// One frame runs with the button held, so Update code sees the press.
		Frames(1);
	}

	// The pointer moves by pixels; a draggable object moves with it.
	public void Drag(float dx, float dy)
	{
		Vector3 from = Input.mousePosition;
		Input.mousePosition = from + new Vector3(dx, dy, 0);
		if (Obj_pressed != null && Obj_draggable.Contains(Obj_pressed))
		{
			Transform t = Obj_pressed.transform;
			// The world move between the old and new pointer positions is divided by the parent's
			// scale. Under the root's 1/360 scale, a world move of 0.1 shifts the object 36 local
			// units.
			Vector3 d = Camera.main.ScreenToWorldPoint(Input.mousePosition) - Camera.main.ScreenToWorldPoint(from);
			t.localPosition += new Vector3(d.x / t.parent.lossyScale.x, d.y / t.parent.lossyScale.y, 0);
		}
		Frames(1);
	}

	public void Release()
	{
		Input.mouseHeld = false;
		// Obj_selected is left as it was, so typed text still goes to a focused field.
		if (Obj_pressed != null) Obj_pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		Obj_pressed = null;
		Frames(1);
	}

	public void Tap(string path)
	{
		Press(path);
		// The button stays held for two frames between press and release.
		Frames(2);
		Release();
	}

	public void Type(string text)
	{
		// The UIInput reads this in Update only while selected, so a field must be tapped before
		// typing.
		Input.inputString = text;
		Frames(1);
	}

	public void Key(string name)
	{
		// Names as in Input.GetKeyDown; the UIInput submits on "return".
		Input.keysDown.Add(name);
		Frames(1);
	}

	// What the screen would show of an object.
	public string Show(string path)
	{
		GameObject go = Get(path);
		if (go == null) return path + ": no such object";
		Vector3 p = go.transform.localPosition;
		// For example "SeqPanel: active at 0,0". Positions are local, with at most one decimal.
		string s = path + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + p.x.ToString("0.#") + "," + p.y.ToString("0.#");
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) s += " alpha " + w.alpha.ToString("0.##");
		if (w is UILabel l) s += " text \"" + l.text + "\" top " + l.gradientTop.r + "," + l.gradientTop.g + "," + l.gradientTop.b;
		if (w is UITexture t) s += " texture " + t.mainTexture?.name;
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null) s += " value " + slider.value.ToString("0.##");
		Camera cam = go.GetComponent<Camera>();
		if (cam != null) s += " " + cam.rect + " size " + cam.orthographicSize.ToString("0.##");
		return s;
	}

	// One typed line; false once the program is to end.
	public bool Run(string line)
	{
		// A token is either a quoted run or a run of non-spaces, with the quotes trimmed. So `call
		// "UI Root" Foo` gives call, UI Root and Foo.
		string[] a = Array.ConvertAll(Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value).ToArray(), s => s.Trim('"'));
		if (a.Length == 0) return true;
		// After the scene has ended, only quit and wait still run.
		if (a[0] != "quit" && a[0] != "wait" && Engine.objects.Count == 0)
		{
			Console.WriteLine("the scene has ended");
			return true;
		}
		try
		{
			switch (a[0])
			{
				case "tap": Tap(a[1]); break;
				case "press": Press(a[1]); break;
				case "drag": Drag(float.Parse(a[1]), float.Parse(a[2])); break;
				case "release": Release(); break;
				// Joins the rest with single spaces, so runs of spaces collapse and quotes are
				// lost.
				case "type": Type(string.Join(" ", a, 1, a.Length - 1)); break;
				case "key": Key(a[1]); break;
				// Through the UISlider setter, a changed value sends the slider's onChange message
				// before the frame runs.
				case "slider": Get(a[1]).GetComponent<UISlider>().value = float.Parse(a[2]); Frames(1); break;
				case "call": Get(a[1]).SendMessage(a[2], a.Length > 3 ? a[3] : null); Frames(1); break;
				// The path is resolved against the working directory. The clip keeps the file's
				// own rate and channel count and replaces that sound slot in Seq.Snds.
				case "clip": Seq.Snds[int.Parse(a[1])] = new WWW("file://" + Path.GetFullPath(a[2])).GetAudioClip(false, false, AudioType.WAV); break;
				case "wait": Wait(float.Parse(a[1])); break;
				case "show": Console.WriteLine(Show(a[1])); break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("commands: tap press drag release type key slider call clip wait show quit"); break;
			}
		}
		catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is FormatException || e is IOException)
		{
			Console.WriteLine("cannot do that: " + e.Message);
		}
		// False once Application.quit is set, whether by quit or by the scene's own code.
		return !Application.quit;
	}
}
