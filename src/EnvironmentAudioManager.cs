/*
 * Plays randomly chosen sounds for mouse presses and releases, Enter, gurgles and keystrokes.
 * Keystroke clicks rotate through thirds of keyboardSFX and are panned by where lastChar sits in
 * keyboardOrderString. turnOffAudio mutes keystroke and Enter sounds but not mouse or gurgle
 * sounds.
 */
using System;
using UnityEngine;
[Serializable]
public class EnvironmentAudioManager : MonoBehaviour
{
	public AudioSource [] keyboardSFX;
	public AudioSource [] mouseDownSFX;
	public AudioSource [] mouseUpSFX;
	public AudioSource [] enterSFX;
	public AudioSource [] gurgleSFX;
	/// <summary>
	/// Cycles 0, 1, 2 to choose which third of keyboardSFX the next click comes from.
	/// </summary>
	private int alternateKeys = 0;
	public bool turnOffAudio = false;
	public char lastChar = ' ';
	public String keyboardOrderString = "1qaz2wsx3edc4rfv5tgb 6yhn7ujm8ik,9ol.0p";
	
	public virtual  void  Start (){    
	}
	
	public virtual  void  Update (){
		if (Input.GetMouseButtonDown(0))
			ClickedMouse(0);
		if (Input.GetMouseButtonUp(0))
			ClickedMouse(1);
	}
	
	public virtual  void  ClickedMouse ( int  i  )
	{
		if (i == 0)
		{
			mouseDownSFX[(UnityEngine.Random.Range(0,mouseDownSFX.Length))].Play();
		}
		else
		{
			mouseUpSFX[(UnityEngine.Random.Range(0,mouseUpSFX.Length))].Play();
		}
	}
	
	public virtual  void  EnterKey (){
		if (!turnOffAudio)
			enterSFX[(UnityEngine.Random.Range(0,enterSFX.Length))].Play();
	}
	
	public virtual  void  DriveGurgle (){    
		gurgleSFX[(UnityEngine.Random.Range(0,gurgleSFX.Length))].Play();
	}
	
	public virtual  void  PlayKeyboardClick (){
		if (turnOffAudio == true)
		{
			return;
		}
		AudioSource mysfx = null;
		if (alternateKeys == 0)
		{
			alternateKeys = 1;
			// The float Range is truncated to an index; with 7 clips the thirds span 0–2, 2–4 and
			// 4–6, so boundary clips fall in two thirds.
			mysfx = keyboardSFX[(int)(UnityEngine.Random.Range(0,(keyboardSFX.Length-1f)/3f))];
		}
		else if (alternateKeys == 1)
		{
			alternateKeys = 2;
			mysfx = keyboardSFX[(int)(UnityEngine.Random.Range((keyboardSFX.Length-1f)/3f,(keyboardSFX.Length-1f)*2f/3f))];
		}
		else
		{
			alternateKeys = 0;
			mysfx = keyboardSFX[(int)(UnityEngine.Random.Range((keyboardSFX.Length-1f)*2f/3f,(keyboardSFX.Length-1f)))];
		}
		// at this point, we are ready to play the audio. Now come the D sounds.
		if (keyboardOrderString.Contains(lastChar.ToString()))
		{
			// the sound should be based on where the lastChar is...
			float newPan = keyboardOrderString.LastIndexOf(lastChar);
			// The string has 39 characters: 'q' at index 1 gives 1/39, so the pan is about -0.71,
			// and the last character gives about +0.71.
			newPan /= keyboardOrderString.Length;
			mysfx.panStereo = ((newPan*2)-1)*0.75f;
		}
			// the special case
		else if (lastChar == '\b')
		{
			mysfx.panStereo = 0.85f;
		}
			// more default case
		else
		{
			mysfx.panStereo = 0.50f;
		}
		mysfx.Play();
		// Reset to backspace, so a click with no new lastChar set pans to 0.85.
		lastChar = '\b';
	}
}
