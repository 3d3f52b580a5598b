/*
 * Runs one row of the saved-sample list. SetNum binds the row to an index and reads its label from
 * PlayerPrefs, or destroys the row when that name key is absent. OnPressBut 1 toggles playback,
 * loading the file stored under the row's path key in a coroutine. OnPressBut 2 stops playback and
 * asks the grandparent to DeleteElement the row's index.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class RecElement_Scr : MonoBehaviour {

	int Num;

	public GameObject Obj_play_button;
	public Texture Tex_stop;

	Texture Tex_play;
	Texture Tex_new;

	void Start () {
	
	}
	
	void Update () {
		if (GetComponent<AudioSource>().isPlaying){
			// The slider shows the fraction played, so 1.5 s into a 6 s clip gives 0.25.
			transform.FindChild("Slider").GetComponent<UISlider>().value=GetComponent<AudioSource>().time/GetComponent<AudioSource>().clip.length;
		}else{
			transform.FindChild("Slider").GetComponent<UISlider>().value=0;
		}
	}
	
	void OnPressBut(int N) {
		if(N==1){
			if (GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().Stop();
			}else{
				string V_PathSample=PlayerPrefs.GetString("SavedSamplePath_"+Num.ToString());

				// When the stored file is missing, the press does nothing.
				if (File.Exists(V_PathSample)){
					StartCoroutine(LoadAudioFile(V_PathSample));
				}

			}
		}else if (N==2){
			if (GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().Stop();
			}
			Debug.Log("Delete");
			transform.parent.parent.SendMessage("DeleteElement",Num,SendMessageOptions.DontRequireReceiver);
		}
	}

	void SetNum(int N) {
		if (GetComponent<AudioSource>().isPlaying){
			GetComponent<AudioSource>().Stop();
		}
		Num=N;

		if (PlayerPrefs.HasKey("SavedSampleName_"+Num.ToString())){
			transform.FindChild("Label").GetComponent<UILabel>().text=PlayerPrefs.GetString("SavedSampleName_"+Num.ToString());
		}else{
			Destroy(gameObject);
		}
	}

	IEnumerator LoadAudioFile(string path) {
		AudioClip new_clip=null;

		// Tries several file URL forms in turn, each only after the previous one reported an
		// error; www keeps the last attempt.
		WWW www = new WWW ("file: //" + path);
		yield return www;
		if(www.error!=null){
			Debug.Log(www.error);
			www = new WWW ("file://" + path);
			yield return www;
			if(www.error!=null){
				Debug.Log(www.error);
				www = new WWW ("file:///" + path);
				yield return www;
				if(www.error!=null){
					Debug.Log(www.error);
				}
			}
		}
		if(www.error==null){
			// Requests a streamed WAV clip first and falls back to a fully loaded one if the
			// streamed clip reports zero length.
			new_clip=www.GetAudioClip(false,true,AudioType.WAV);
			if (new_clip.length==0){
				new_clip=www.GetAudioClip(false,false,AudioType.WAV);
			}

			if(www.progress==1.0f) {
				transform.GetComponent<AudioSource>().clip=new_clip;
				transform.GetComponent<AudioSource>().Play();
				www=null;
				// The request is dropped before UnloadUnusedAssets so that assets no longer
				// referenced can be freed.
				Resources.UnloadUnusedAssets();
			}
		}
	}
}
