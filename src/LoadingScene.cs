/*
 * Starts the ad services at launch, then opens the main menu 1.5 seconds later.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour {
	void Start () {	
		AdNetwork.loadAdNetwork();
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_GAME_ID", false);
		// Invoke looks up LoadingUp by its name string, so renaming that method breaks this call.
		Invoke("LoadingUp",1.5f);
	}
	void LoadingUp(){
		Application.LoadLevel("MainMenu");
	}
}
