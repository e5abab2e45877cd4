/*
 * Fades an AudioSource out while bending its pitch toward pitchShift. StartFade arms the fade, and
 * Update applies the curve each frame until dieTime, then holds the volume at zero.
 */
using UnityEngine;

public class AudioFader : MonoBehaviour {
	float fadeTime;
	public float pitchShift;
	public float dieTime;
	public bool working;
	public float globalScalar = 1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (working == true) {
			if (Time.time < dieTime) {
				float t;
				// A sine ease makes t go from 0 at StartFade to 1 at dieTime. The smoothstep below
				// then makes s fall from 1 to 0.
				t = 1-Mathf.Sin(((dieTime-Time.time)/fadeTime)*Mathf.PI*0.5f);
				float s = 1- (t*t*(3.0f-(2.0f*t)));
				((AudioSource)GetComponent(typeof(AudioSource))).volume = s * globalScalar;
				((AudioSource)GetComponent(typeof(AudioSource))).pitch = Mathf.Lerp(1,pitchShift,1-s);
				
			} else {
				((AudioSource)GetComponent(typeof(AudioSource))).volume = 0;
			}
		}
	}
	public void StartFade (float fadeT) {
		fadeTime = fadeT;
		dieTime = Time.time + fadeTime;
		working = true;
	}
}
