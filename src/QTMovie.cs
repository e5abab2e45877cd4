/*
 * Shows a VideoTexture's render texture in a RawImage. AppleLoadMovie loads streamingAssetsPath
 * plus "/3.m4v" for movieID 3, paused and looping, so PlayMovie is needed to start it; movieLoaded
 * stays false until VideoTextureLoaded assigns the texture.
 */
using UnityEngine.UI;
using System;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class QTMovie : MonoBehaviour
{
	public VideoTexture videoTextureScript;
	public RawImage img;
	public bool movieLoaded;
	public virtual void VideoTextureLoaded()
	{
		img.texture = videoTextureScript.RenderTex;
		movieLoaded = true;
	}
	public virtual void PlayMovie()
	{
		videoTextureScript.IsPaused = false;
	}
	public virtual void StopMovie()
	{
		videoTextureScript.IsPaused = true;
	}
	public virtual void AppleLoadMovie(int movieID)
	{
		movieLoaded = false;
		string movieLocation = Application.streamingAssetsPath + "/" + movieID + ".m4v";
		videoTextureScript.resizeVideoPaths(1);
		videoTextureScript.videoPaths[0] = movieLocation;
		videoTextureScript.load();
		videoTextureScript.IsPaused = true;
		videoTextureScript.VideoSpeed = 1f;
		videoTextureScript.LoopType = VideoTexture.VideoLoopType.LoopVideo;
		videoTextureScript.VideoVolume = 1f;
	}
}
