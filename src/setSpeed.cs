using UnityEngine;

/// <summary>
/// Sample: an on-screen slider sets the video speed between 0 and 4.
/// </summary>
public class setSpeed : MonoBehaviour {
	public VideoTexture myTextureObject;
	public float speed;
	
	// Use this for initialization
	void Start () {
		myTextureObject = (VideoTexture) GetComponent(typeof(VideoTexture));
		if (!myTextureObject) {
			Debug.Log ("didnt find a videoTexture script");
		} else {
			Debug.Log ("found a videoTexture script");
		}
	}
	
	void OnGUI () {
		speed = GUI.HorizontalSlider(new Rect (25, 25, 100, 30), speed, 0.0f, 4.0f);
		// Only writes when the GUI changed, so the speed is not set on every GUI event, and only to a
		// VideoTexture that Start found.
		if (GUI.changed && myTextureObject) {
			myTextureObject.VideoSpeed = speed;
		}
	}
}
