/*
 * Runs the quit transition. Quit saves unless the chat state is "LockedOff" with the game
 * unfinished, shows black and white overlays at zero alpha, ducks audio and plays a sound. Update
 * then shrinks the parent panel and fades the overlays over fadeTime. When time runs out,
 * NowDoExit either marks the game finished, saves and shows the credits camera, or reloads the
 * current scene. Start must run first so that maxX and maxY hold the panel's full size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TransitionManager : MonoBehaviour
{
	
	public NewUIDatabase myDB;
	public ChatBox myChat;
	public Camera creditsCamera;
	public FluroTubeManager fTube1;
	public FluroTubeManager fTube2;
	public Fisheye myFish;
	public SaveLoad mySaveLoad;
	
    public RectTransform myParentPanel;
    public LightFlicker faceLight;
    public EmotionManager myEmotionManager;
    private float maxX;
    private float maxY;
    public bool fading;
    public float timetoDie;
    public float fadeTime = 2;
    public Image ftb;
    public Image ftw;
    public AudioSource soundFX;

    public virtual void Start()
    {
        maxX = myParentPanel.sizeDelta.x;
        maxY = myParentPanel.sizeDelta.y;
    }

    public virtual IEnumerator NowDoExit()
    {
        // StartCoroutine runs this body up to the first yield at once, so fading is false before
        // the next Update and the exit starts only once.
        fading = false;
		ftb.color = new Color(0f, 0f, 0f, 1f);
		yield return null;
		if (myChat.state == "LockedOff" && myDB.finishedGame != true)
		{
			myDB.finishedGame = true;
			mySaveLoad.Save();
			
			creditsCamera.gameObject.SetActive(true);
			fTube1.gameObject.SetActive(false);
			fTube2.gameObject.SetActive(false);
		}
		else
		{
			Application.LoadLevel(Application.loadedLevel);
		}
    }

    public virtual void Update()
    {
        if (fading == true)
        {
            if (Time.time > timetoDie) // finished!
            {
                StartCoroutine(NowDoExit());
            }
            else // fading!
            {
                // For example, with fadeTime 2 and 0.5 s left, progress is 0.75 and black alpha is
                // 0.5. White alpha is min(3, 1) = 1. The panel becomes 0.625 maxX by 0.5 maxY.
                // Black stays clear for the first half of the fade.
                float progress = 1 - (timetoDie - Time.time) / fadeTime;
                float blackAlpha = (Mathf.Max((1 - (timetoDie - Time.time) / fadeTime), 0.5f) - 0.5f) * 2;
                myParentPanel.sizeDelta = new Vector2((maxX) / 2 + (maxX) / 2 * (1 - progress), (maxY) / 3 + (maxY) / 3 * 2 * (1 - progress));
                ftb.color = new Color(0, 0, 0, blackAlpha);
                ftw.color = new Color(1, 1, 1, Mathf.Min(progress * 4, 1f));
                faceLight.baseLight = progress * .85f;

            }
        }

    }

    public virtual void Quit()
    {
		// The guard stops a second Quit from saving again or restarting the fade.
		if (fading == false)
		{
			
			// make sure everything in database gets pulled in before save.
			// except if game is finished, have a clean save.
			
			if (myChat.state == "LockedOff" && myDB.finishedGame != true)
			{
			
			}
			else
			{
				mySaveLoad.Save();
			}

			timetoDie = Time.time + fadeTime;
			fading = true;
			ftb.color = new Color(0f, 0f, 0f, 0f);
			ftw.color = new Color(1f, 1f, 1f, 0f);
			ftb.gameObject.SetActive(true);
			ftw.gameObject.SetActive(true);
	
			myEmotionManager.DuckAudio();
                
			soundFX.Play();
		}

    }
}
