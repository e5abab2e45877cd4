/*
 * Fades the attached Image in from transparent to opaque over one second, starting half a second
 * after the first Start, and schedules a sound when the fade begins.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class ChatIconMaster : MonoBehaviour
{
	public bool initialized = false;
	public bool fading = false;
	public bool faded = false;
	public float delayTimeEnd = 0;
	public float fadeTimeEnd = 0;
	public AudioSource soundFX;
	public virtual  void  Start (){
		if (!initialized)  // this is a one time event
		{
			delayTimeEnd = 0.50f+Time.time;
			fadeTimeEnd = 1.50f+Time.time;
			initialized = true;
		}
	}
	
	public virtual  void  Update (){
		if (fading == false && faded == false && !(Time.time <= delayTimeEnd))
		{
			fading = true;
			// The sound starts one second later, about when the fade finishes.
			soundFX.PlayDelayed(1);
		}
		if (fading == true)
		{
			Image temp = (Image)(this.GetComponent(typeof(Image)));
			// Alpha is 0 when fading begins, since fadeTimeEnd is one second after delayTimeEnd,
			// and rises to 1 at fadeTimeEnd; 0.25s into the fade gives 0.25.
			temp.color = new Color(1f,1f,1f,(1-((fadeTimeEnd-Time.time)/1f)));
			if (!(Time.time <= fadeTimeEnd))
			{
				fading = false;
				faded = true;
			}
		}
	}
}
