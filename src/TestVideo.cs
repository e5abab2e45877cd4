/*
 * Three seconds after Start, adds a VideoTexture component at runtime and sets it to play
 * streaming-assets demo.m4v unpaused and looping.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class TestVideo : MonoBehaviour
{
	public VideoTexture videoTextureScript;
	public float timeFire;
	public bool fired;
	public virtual void Start()
	{
		timeFire = Time.time + 3f;
	}
	public virtual void Update()
	{
		// fired makes this happen only once per component.
		if (Time.time > timeFire && !(fired))
		{
			PlayTheVideo();
			fired = true;
		}
	}
	public virtual void PlayTheVideo()
	{
		videoTextureScript = (VideoTexture)gameObject.AddComponent(typeof(VideoTexture));
		string movieLocation = Application.streamingAssetsPath + "/demo.m4v";
		videoTextureScript.resizeVideoPaths(1);
		videoTextureScript.videoPaths[0] = movieLocation;
		videoTextureScript.IsPaused = false;
		videoTextureScript.VideoVolume = 1f;
		videoTextureScript.LoopType = VideoTexture.VideoLoopType.LoopVideo;
	}
}
