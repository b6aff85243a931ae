/*
 * Enables immersive mode in Awake, then loads the scene named by nextScene as soon as Start runs.
 */
using UnityEngine;

public class RGKAndroidDataLoader : MonoBehaviour {

	private bool obbisok=false;

	private string nextScene="GameLoader";
	
	void Awake(){
		ImmersiveMode.instance.EnableImmersiveMode ();
	}


	// Use this for initialization
	void Start () {
		Application.LoadLevel (nextScene);
	}
}
