using UnityEngine;

/// <summary>
/// Sample setup: builds a quad playing a remote video at double speed, once, at half volume, with
/// click-to-pause and scaling.
/// </summary>
public class createFromJavascript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		string baseURL = "http://www.videosamples.example/OSXVTP/demo.mov";
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Quad);
		go.name = "videoTextureGO";
		go.transform.position = new Vector3(0, 1, 2);
		// A quad stands upright facing -Z, so unrotated it faces the view from its position.
		go.transform.eulerAngles = new Vector3(0, 0, 0);
		
		go.GetComponent<Renderer>().material = new Material(Shader.Find("Unlit/Transparent"));
		VideoTexture vt1 = go.AddComponent<VideoTexture>();
		go.AddComponent<JSPauseExample>();
		go.AddComponent<PlaneScaler>();
		// The path list is sized before the first slot is written.
		vt1.resizeVideoPaths(1);
		vt1.videoPaths[0] = baseURL;
		vt1.IsPaused = false;
		vt1.VideoSpeed = 2.0f;
		vt1.LoopType = VideoTexture.VideoLoopType.None;
		vt1.VideoVolume = 0.5f;
	}
}
