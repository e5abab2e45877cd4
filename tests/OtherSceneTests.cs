/*
 * Loads the title, loading and video scenes in turn. Play time is advanced with wait actions or
 * single frames to check timed behaviour. The title letters fade in one after another until the
 * last one starts the game. The loading label cycles its dots and the bar grows. Video textures
 * are set up at start, paused by clicks and sped up by a slider.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherSceneTests : SceneTest
{
	[Fact]
	public void TitleLettersFadeInTurnAndTheLastStartsTheGame()
	{
		Load("title");
		TitleLetter first = Get<TitleLetter>("Letter1");
		TitleLetter last = Get<TitleLetter>("Letter6");
		// After 2.1 seconds the first letter is partly faded in, the second has begun (state 1)
		// and the third has not.
		Act("Letter1 KickOff", "wait 2.1");
		Assert.InRange(first.GetComponent<CanvasRenderer>().GetColor().a, 0.4f, 0.5f);
		Assert.Equal(1, Get<TitleLetter>("Letter2").state);
		Assert.Equal(0, Get<TitleLetter>("Letter3").state);
		Act("wait 2");
		Assert.False(first.gameObject.activeSelf);
		Act("wait 8");
		Assert.True(last.theCanvas.gameObject.activeSelf && last.gameCamera.gameObject.activeSelf);
		Assert.True(last.crossFader.gameObject.activeSelf);
		Assert.True(last.mynewMusic.isPlaying);
		Act("wait 2.1");
		// Another 2.1 seconds leaves the cross-fader fully transparent and the sound silent at a
		// lowered pitch.
		Assert.Equal(0, last.crossFader.canvasRenderer.GetColor().a);
		Assert.Equal(0, last.mySoundFX.volume);
		Assert.InRange(last.mySoundFX.pitch, 0.5f, 0.55f);
		Assert.False(last.gameObject.activeSelf);
	}

	[Fact]
	public void LoadingLabelCyclesAndBarTicks()
	{
		Load("loading");
		Text label = Get<Text>("Label");
		List<string> shown = new List<string>();
		for (int i = 0; i < 150; i++)
		{
			PlayerLoop.Frame();
			// Only changes in the text are recorded, so the list holds the distinct labels in the
			// order they appeared.
			if (shown.Count == 0 || shown[shown.Count - 1] != label.text)
			{
				shown.Add(label.text);
			}
		}
		Assert.Equal(new[] { "Carregando", "Carregando.", "Carregando..", "Carregando...", "Carregando" }, shown.GetRange(0, 5));
		string last = label.text;
		// After the 150 frames, three more seconds leave the label unchanged.
		Act("wait 3");
		Assert.Equal(last, label.text);
		LoadingBar bar = Get<LoadingBar>("LoadingBar");
		// The bar starts at width 5 with a gurgle sound playing. It reaches 80 after 2.5 seconds
		// and 155 after 4.9, and it stops working soon after.
		Act("LoadingBar StartBar 5");
		Assert.True(System.Array.Exists(bar.envSound.gurgleSFX, s => s.isPlaying));
		Assert.Equal(5, bar.loadBar.rectTransform.sizeDelta.x);
		Act("wait 2.5");
		Assert.Equal(80, bar.loadBar.rectTransform.sizeDelta.x);
		Act("wait 2.4");
		Assert.Equal(155, bar.loadBar.rectTransform.sizeDelta.x);
		Act("wait 0.2");
		Assert.False(bar.working);
	}

	[Fact]
	public void VideoSamplesPlayPauseAndChangeSpeed()
	{
		Load("video");
		VideoTexture quad = Get<VideoTexture>("videoTextureGO");
		// The first path is the remote sample movie address.
		Assert.Equal("http://www.videosamples.example/OSXVTP/demo.mov", quad.videoPaths[0]);
		Assert.Equal(2f, quad.VideoSpeed);
		Assert.Equal(0.5f, quad.VideoVolume);
		Assert.Equal(VideoTexture.VideoLoopType.None, quad.LoopType);
		Assert.Equal("Unlit/Transparent", quad.GetComponent<Renderer>().material.shader.name);
		Assert.Equal(0f, quad.transform.eulerAngles.x);
		Assert.True(quad.playTime > 0);
		Act("click videoTextureGO");
		Assert.True(quad.IsPaused);
		Act("click videoTextureGO");
		Assert.False(quad.IsPaused);
		VideoTexture slid = Get<VideoTexture>("SpeedVideo");
		// A slider value of 9 gives speed 4, while 1.5 passes through unchanged.
		Act("slide 9");
		Assert.Equal(4f, slid.VideoSpeed);
		Act("slide 1.5");
		Assert.Equal(1.5f, slid.VideoSpeed);
		// DemoVideo has no VideoTexture at first. After three seconds it has one that points at
		// the streaming-assets file and loops.
		Assert.Null(Get<TestVideo>("DemoVideo").GetComponent<VideoTexture>());
		Act("wait 3");
		VideoTexture demo = Get<VideoTexture>("DemoVideo");
		Assert.Equal(Application.streamingAssetsPath + "/demo.m4v", demo.videoPaths[0]);
		Assert.Equal(VideoTexture.VideoLoopType.LoopVideo, demo.LoopType);
		Assert.True(demo.playTime > 0);
	}
}
