/*
 * Drives two timed effects: a face-light flare with a dimming overlay, and a volume duck that
 * eases the music and environment sounds between levels. Flare, AddScore and the Duck methods only
 * record start values and times; Update advances both effects each frame from Time.time. Flares
 * are limited to one per 60 seconds through lastTriggered, and each flare moves whichLight to a
 * different index from 0 to 2.
 */
using UnityEngine;

public class EmotionManager : MonoBehaviour {
	public AudioSource musicForDucking;
	public string isDucking = "NULL";
	public float duckINDuration = 0.5f;
	public float duckOUTDuration = 2f;
	public float duckStartTime = 0.5f;
	public float duckDuration = 0.5f;
	public float currentDeltaVolume = 1;
	public float currentStartVolume = 1;
	public Light [] lightFACE;
	public int whichLight = 0;
	public Light chosenFlareLight;
	public bool isFlaring;
	public float faceStart = 0.25f;
	public float directionStart = 0.125f;
	public float monitorStart = 2f;
	public float flareStartTime = 0f;
	public CanvasGroup dullScreen;
	public float flareDuration = 3f;
	public float baseFlareDuration = 3f;
	public float flareDelay = 1f;
	public float flickerScalar = 100;
	public float flickerRatio = 0.75f;
	public int emotionThreshold = 50;
	float lastTriggered;
	public float flickerDelta = 0.5f;
	public AudioSource [] lightSound;
	public AudioSource chosenLightSound;
	/// <summary>
	/// Running average that AddScore blends new scores into.
	/// </summary>
	public float emotionScore = 50;
	public AudioSource [] environmentSounds;
	public SoundMemory [] environmentSoundMemories;
	public float soundFXdelta;
	public float soundFXstart;
	public float soundFXtracker = 1;
	public UnityEngine.UI.RawImage reflectionImage;
	// Use this for initialization
	void Start () {
		// Starting 60 seconds in the past lets the first Flare run at once.
		lastTriggered = Time.time-60.0f;
		environmentSoundMemories = new SoundMemory[20];
		for (int i=0; i<environmentSounds.Length; i++ ) {
			// Each environment sound's starting volume is stored so that ducking scales relative
			// to it.
			environmentSoundMemories[i] = (SoundMemory) environmentSounds[i].GetComponent(typeof(SoundMemory));
			environmentSoundMemories[i].initialVolume = environmentSounds[i].volume;
		}
		// Screens narrower than 1.5 (4:3 is 1.33) get lighter vignetting than wider ones (16:9 is
		// 1.78).
		float asp = Camera.main.aspect;
	if (asp < 1.5f) {
			Vignetting vig = (Vignetting) this.GetComponent(typeof(Vignetting));
			vig.intensity = 3.5f;
			vig.chromaticAberration = 2;
		} else {
			Vignetting vig = (Vignetting) this.GetComponent(typeof(Vignetting));
			vig.intensity = 4.25f;
			vig.chromaticAberration = 2.5f;
		}
	}

	public void Flare () {
		if ((Time.time-lastTriggered)<60.0f) {
			return;
		}
		lastTriggered = Time.time;
		if (isFlaring == true)
			chosenFlareLight.intensity = faceStart;
		chosenFlareLight = lightFACE[whichLight];
		chosenLightSound = lightSound[whichLight];
		chosenFlareLight.intensity = faceStart;
		chosenFlareLight.gameObject.SetActive (true);
		// Adding 1 or 2 and taking the result mod 3 always moves to a different index in 0 to 2;
		// for example, 2 + 2 = 4 gives 1.
		if (Random.Range (0f,1f)>0.5f) {
			whichLight ++;
		} else {
			whichLight+=2;
		}
		whichLight %= 3;
		isFlaring = true;
		dullScreen.gameObject.SetActive(true);
		flareStartTime = Time.time;
		// The sound is delayed by flareDelay, which is when Update starts flickering the light.
		chosenLightSound.PlayDelayed(flareDelay);
	}

	
	// Update is called once per frame
	void Update () {
		
		if (isFlaring == true) {
			float ts = Time.time-flareStartTime;
			if (ts>flareDuration) {
				isFlaring = false;
				dullScreen.gameObject.SetActive(false);
				chosenFlareLight.intensity = faceStart;
				chosenFlareLight.gameObject.SetActive (false);
			} else if (ts > flareDelay) {
				ts = ts-flareDelay;
				// ord falls from 1 to 0 between flareDelay and flareDuration. With duration 3 and
				// delay 1, ts = 2 gives ord = 0.5 and sin²(0.9²) ≈ 0.525, which is scaled by 0.75
				// to 1 of fast flicker and then by flickerDelta.
				float ord = 1 - (ts/(flareDuration-flareDelay));
					float flickersharpness = (Mathf.Sin(ord* 1.8f*ord* 1.8f)* (Mathf.Sin (ord* 1.8f*ord* 1.8f)));
					flickersharpness*= flickerRatio + ((1-flickerRatio)*(Mathf.Sin (Time.time*flickerScalar)*(Mathf.Sin (Time.time*flickerScalar))));
				chosenFlareLight.intensity = faceStart + (flickersharpness*flickerDelta);
				// The overlay peaks at 0.35 alpha midway through and is 0 at both ends.
				float filmAlpha = Mathf.Abs (Mathf.Sin (ord*Mathf.PI));
				dullScreen.alpha = filmAlpha*0.35f; 
			}
		}
		if (isDucking != "NULL") {
			float ts = Time.time-duckStartTime;
			if (ts <= duckDuration){
				// s eases from 0 to 1 over duckDuration, so the volume moves from the start value
				// to start + delta. For example, DuckTo(0.8) from 0.5 gives delta 0.3.
				float t = Mathf.Sin((ts/duckDuration)*Mathf.PI*0.5f);
				float s = t*t*(3.0f-(2.0f*t));
				musicForDucking.volume = Mathf.Min(s,1)*currentDeltaVolume + currentStartVolume;
				float soundFXdeltaX = Mathf.Min(s,1)*soundFXdelta + soundFXstart;
				for (int i=0; i<environmentSounds.Length; i++) {
					environmentSounds[i].volume = environmentSoundMemories[i].initialVolume * soundFXdeltaX;
				}
			} else {
				isDucking = "NULL";
			}
		}
	}

	public void AddScore (float score) {
		// Averages with the old score, so 50 then 80 gives 65. Above the threshold, a flare with a
		// random 1–2 s delay is requested, still subject to the 60 s limit.
		emotionScore = (emotionScore+score)/2;
		if (emotionScore > emotionThreshold) {
			flareDelay =Random.Range (1f,2f);
			flareDuration = baseFlareDuration + flareDelay;
			Flare ();
		}
	}

	public void DuckAudio () {
		// Fades the music to 0 and the effects from soundFXtracker to 0 over duckINDuration.
		soundFXstart = soundFXtracker;
		soundFXdelta = -soundFXtracker;
		currentStartVolume = musicForDucking.volume;
		currentDeltaVolume = -musicForDucking.volume;
		duckStartTime = Time.time;
		duckDuration = duckINDuration;
		isDucking = "DUCKIN";
	}

	public void DuckOut () {
		soundFXstart = 0;
		soundFXdelta = 1;
		currentStartVolume = musicForDucking.volume;
		// The music target is emotionScore / 100, with anything below 0.15 snapped to 0; for
		// example, a score of 40 gives 0.4. The effects rise from 0 to 1.
		float newScore = emotionScore/100;
		if (newScore < 0.15f)
			newScore = 0;
		currentDeltaVolume = (newScore -musicForDucking.volume);
		duckStartTime = Time.time;
		duckDuration = duckOUTDuration;
		isDucking = "DUCKOUT";
	}

	/// <summary>
	/// Same as DuckOut(), but with an explicit music target.
	/// </summary>
	public void DuckOut (float target) {
		soundFXstart = 0;
		soundFXdelta = 1;
		currentStartVolume = musicForDucking.volume;
		float newScore = target;
		currentDeltaVolume = (newScore -musicForDucking.volume);
		duckStartTime = Time.time;
		duckDuration = duckOUTDuration;
		isDucking = "DUCKOUT";
	}

	/// <summary>
	/// Holds the effects at their full stored volume (start 1, delta 0) while moving the music to
	/// target over duckOUTDuration.
	/// </summary>
	public void DuckTo (float target) {
		soundFXstart = 1f;
		soundFXdelta = 0;
		currentStartVolume = musicForDucking.volume;
		float newScore = target;
		currentDeltaVolume = (newScore -musicForDucking.volume);
		duckStartTime = Time.time;
		duckDuration = duckOUTDuration;
		isDucking = "DUCKOUT";
	}
}
