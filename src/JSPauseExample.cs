/*
 * Toggles pause on the VideoTexture on the same object each time the object is clicked; Start
 * looks the component up by its type name.
 */
using UnityEngine;

public class JSPauseExample : MonoBehaviour {
	public VideoTexture videoTextureScript;
	// Use this for initialization
	void Start () {
		videoTextureScript = GetComponent("VideoTexture") as VideoTexture;
	
	}

	void OnMouseDown() {
		if (videoTextureScript.IsPaused == true) {
			videoTextureScript.IsPaused = false;
		} else {
			videoTextureScript.IsPaused = true;
		}
	}
}
