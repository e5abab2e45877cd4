/*
 * Drives the loaded desktop scene through scripted command strings and waits, then checks the
 * atmosphere it produces: the quit transition, emotion-score flares, audio ducking, the vignette,
 * input sounds, flickering lights, the chat icon fade, small panels and the movie player. The
 * constructor loads a fresh scene for each test and keeps the emotion and environment-sound
 * managers that most tests read. The helpers Flaring and Playing turn an array of lights or sounds
 * into the index of the first active one, or -1.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AtmosphereTests : SceneTest
{
	EmotionManager emotion;
	EnvironmentAudioManager env;

	public AtmosphereTests()
	{
		Load("desktop");
		emotion = Get<EmotionManager>("MainCamera");
		env = Get<EnvironmentAudioManager>("EnvSound");
	}

	/// <summary>
	/// Quit saves first, ducks the audio and starts its sound. 1.9 s later the panel is near 512
	/// wide and both fades are nearly full. By 2.1 s the scene has been rebuilt, so Get returns a
	/// new TransitionManager and the fresh database has not finished the game.
	/// </summary>
	[Fact]
	public void QuitSavesFadesAndReloads()
	{
		TransitionManager transition = Get<TransitionManager>("Transition");
		Act("Transition Quit");
		Assert.True(Get<SaveLoad>("SaveLoad").SaveExists());
		Assert.Equal("DUCKIN", emotion.isDucking);
		Assert.True(transition.soundFX.isPlaying);
		Act("wait 1.9");
		Assert.InRange(transition.myParentPanel.sizeDelta.x, 512, 530);
		Assert.InRange(transition.ftb.color.a, 0.8f, 1f);
		Assert.Equal(1f, transition.ftw.color.a);
		Assert.InRange(transition.faceLight.baseLight, 0.8f, 0.85f);
		Act("wait 0.2");
		Assert.NotSame(transition, Get<TransitionManager>("Transition"));
		Assert.False(Get<NewUIDatabase>("Database").finishedGame);
	}

	/// <summary>
	/// With the chat locked off, quit skips the early save and the scene is not rebuilt. After 2.2
	/// s the same TransitionManager remains, the game is marked finished and saved, the credits
	/// camera shows and both tubes are off.
	/// </summary>
	[Fact]
	public void QuitWhenLockedOffFinishesTheGame()
	{
		TransitionManager transition = Get<TransitionManager>("Transition");
		transition.myChat.state = "LockedOff";
		Act("Transition Quit");
		Assert.False(Get<SaveLoad>("SaveLoad").SaveExists());
		Act("wait 2.2");
		Assert.Same(transition, Get<TransitionManager>("Transition"));
		Assert.True(transition.myDB.finishedGame);
		Assert.True(Get<SaveLoad>("SaveLoad").SaveExists());
		Assert.True(transition.creditsCamera.gameObject.activeSelf);
		Assert.False(transition.fTube1.gameObject.activeSelf || transition.fTube2.gameObject.activeSelf);
	}

	/// <summary>
	/// Index of the first face light whose object is active, or -1 when none is.
	/// </summary>
	int Flaring()
	{
		return Array.FindIndex(emotion.lightFACE, l => l.gameObject.activeSelf);
	}

	/// <summary>
	/// Adding 10 brings the score to 30 without a flare. Adding 90 flares light 0 with the dull
	/// screen shown at alpha 0, and its sound starts only after a delay. Thirty seconds later the
	/// flare is over and another AddScore does not flare. After a further sixty seconds one does,
	/// on a different light than the first.
	/// </summary>
	[Fact]
	public void ScoreAboveThresholdFlaresOncePerMinute()
	{
		Act("MainCamera AddScore 10");
		Assert.Equal(30, emotion.emotionScore);
		Assert.Equal(-1, Flaring());
		Act("MainCamera AddScore 90");
		int first = Flaring();
		Assert.Equal(0, first);
		Assert.True(emotion.dullScreen.gameObject.activeSelf);
		Assert.Equal(0, emotion.dullScreen.alpha);
		Assert.False(emotion.lightSound[0].isPlaying);
		Act("wait 2");
		Assert.True(emotion.lightSound[0].isPlaying);
		Act("wait 30", "MainCamera AddScore 90");
		Assert.Equal(-1, Flaring());
		Assert.False(emotion.dullScreen.gameObject.activeSelf);
		Act("wait 60", "MainCamera AddScore 90");
		Assert.NotEqual(-1, Flaring());
		Assert.NotEqual(first, Flaring());
	}

	/// <summary>
	/// Ducking sinks the music and the first environment sound to near silence within 0.6 s.
	/// DuckOut with a value eases the music to that value and the environment back to full. Without
	/// a value it follows the score: 60 gives 0.6 and 14 almost nothing. DuckTo 0.8 sets 0.8.
	/// </summary>
	[Fact]
	public void DuckingEasesMusicAndEnvironment()
	{
		AudioSource music = emotion.musicForDucking;
		Act("MainCamera DuckAudio", "wait 0.6");
		Assert.InRange(music.volume, 0f, 0.05f);
		Assert.InRange(emotion.environmentSounds[0].volume, 0f, 0.05f);
		Act("MainCamera DuckOut 0.3", "wait 2.1");
		Assert.InRange(music.volume, 0.28f, 0.3f);
		Assert.InRange(emotion.environmentSounds[1].volume, 0.95f, 1f);
		emotion.emotionScore = 60;
		Act("MainCamera DuckOut", "wait 2.1");
		Assert.InRange(music.volume, 0.58f, 0.6f);
		emotion.emotionScore = 14;
		Act("MainCamera DuckOut", "wait 2.1");
		Assert.InRange(music.volume, 0f, 0.02f);
		Act("MainCamera DuckTo 0.8", "wait 2.1");
		Assert.InRange(music.volume, 0.78f, 0.8f);
		Assert.InRange(emotion.environmentSounds[0].volume, 0.99f, 1f);
	}

	/// <summary>
	/// Loads the scene directly and runs one frame after setting the aspect, so the vignette reads
	/// the new aspect: 16:9 gives 4.25 and 4:3 gives 3.5.
	/// </summary>
	[Theory]
	[InlineData(16f / 9f, 4.25f)]
	[InlineData(4f / 3f, 3.5f)]
	public void VignetteFollowsTheAspect(float aspect, float intensity)
	{
		Scenes.Load("desktop");
		Camera.main.aspect = aspect;
		PlayerLoop.Frame();
		Assert.Equal(intensity, Camera.main.GetComponent<Vignetting>().intensity);
	}

	/// <summary>
	/// Returns the first playing sound's index, or -1, then stops every sound, so each check sees
	/// only sounds started since the last one.
	/// </summary>
	int Playing(AudioSource[] sounds)
	{
		int index = Array.FindIndex(sounds, s => s.isPlaying);
		foreach (AudioSource s in sounds)
		{
			s.isPlaying = false;
		}
		return index;
	}

	[Fact]
	public void SoundsFollowMouseKeysAndEnter()
	{
		Act("click", "ChatIcon Toggle");
		Assert.NotEqual(-1, Playing(env.mouseDownSFX));
		Assert.NotEqual(-1, Playing(env.mouseUpSFX));
		Act("ChatInput Type s");
		// The expected pan for "s" works out to about -0.5192, compared to four decimals.
		Assert.Equal((6f / 39f * 2 - 1) * 0.75f, env.keyboardSFX[Playing(env.keyboardSFX)].panStereo, 4);
		// Backspace pans to 0.85, and a dash as the last character pans to 0.5.
		Act("ChatInput Type \\b");
		Assert.Equal(0.85f, env.keyboardSFX[Playing(env.keyboardSFX)].panStereo);
		env.lastChar = '-';
		Act("EnvSound PlayKeyboardClick");
		Assert.Equal(0.5f, env.keyboardSFX[Playing(env.keyboardSFX)].panStereo);
		Act("ChatInput Type s", "Chat SubmitChat", "EnvSound DriveGurgle");
		Assert.NotEqual(-1, Playing(env.enterSFX));
		Assert.NotEqual(-1, Playing(env.gurgleSFX));
		// Clears key sounds left from typing so the muted checks below start from silence.
		Playing(env.keyboardSFX);
		env.turnOffAudio = true;
		Act("EnvSound PlayKeyboardClick", "EnvSound EnterKey");
		Assert.Equal(-1, Playing(env.keyboardSFX));
		Assert.Equal(-1, Playing(env.enterSFX));
	}

	/// <summary>
	/// Each click must come from the next band of three: i = 0 expects index 0 to 3, i = 1 expects
	/// 3 to 6, and i = 2 expects 6 to 9, then the pattern repeats. InRange includes both ends.
	/// </summary>
	[Fact]
	public void KeyClicksTakeTheThreeBandsInTurn()
	{
		for (int i = 0; i < 60; i++)
		{
			env.PlayKeyboardClick();
			Assert.InRange(Playing(env.keyboardSFX), i % 3 * 3, i % 3 * 3 + 3);
		}
	}

	/// <summary>
	/// The face light stays between its base and base plus delta. The dirt's alpha tracks 1.1 times
	/// sin(10t) times cos(20t) at the current game time.
	/// </summary>
	[Fact]
	public void LightsAndDirtFlicker()
	{
		LightFlicker flicker = Get<LightFlicker>("FaceLight");
		Act("wait 10");
		Assert.InRange(flicker.myLight.intensity, flicker.baseLight, flicker.baseLight + flicker.delta);
		Image dirt = Get<Image>("Dirt");
		float t = Time.time;
		float wave = Mathf.Sin(t * 10) * Mathf.Cos(t * 20);
		Assert.Equal(wave * 1.1f, dirt.color.a, 4);
		flicker.changeColor = true;
		Act("wait 1");
		Color first = flicker.myLight.color;
		// At the fixed step of 0.05 s, 40 frames give the colour two seconds of game time to
		// change.
		for (int i = 0; i < 40 && flicker.myLight.color == first; i++)
		{
			PlayerLoop.Frame();
		}
		Assert.NotEqual(first, flicker.myLight.color);
		Assert.True(flicker.myLight.color == Color.red || flicker.myLight.color == Color.blue);
	}

	/// <summary>
	/// At 0.35 s the icon is still clear. At 0.85 s it is about half visible and silent. At 1.5 s
	/// it is opaque, marked faded, and its sound plays.
	/// </summary>
	[Fact]
	public void ChatIconFadesInWithItsSound()
	{
		ChatIconMaster icon = Get<ChatIconMaster>("ChatIcon");
		Image image = (Image)icon.GetComponent(typeof(Image));
		Act("wait 0.35");
		Assert.Equal(0, image.color.a);
		Act("wait 0.5");
		Assert.InRange(image.color.a, 0.4f, 0.6f);
		Assert.False(icon.soundFX.isPlaying);
		Act("wait 0.65");
		Assert.Equal(1f, image.color.a, 1);
		Assert.True(icon.faded);
		Assert.True(icon.soundFX.isPlaying);
	}

	/// <summary>
	/// Toggling twice closes the settings window again, history opens, and SelectButton selects the
	/// object named PCButton.
	/// </summary>
	[Fact]
	public void SmallPanelsShowAndSelect()
	{
		Act("SettingsButton Toggle");
		Assert.NotNull(GameObject.Find("SettingsWindow"));
		Act("SettingsButton Toggle", "HistoryButton ShowHistory", "ButtonChoice SelectButton");
		Assert.Null(GameObject.Find("SettingsWindow"));
		Assert.NotNull(GameObject.Find("HistoryWindow"));
		Assert.Equal("PCButton", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
	}

	/// <summary>
	/// Loading clip 3 sets a single path under the streaming assets folder, paused, at speed and
	/// volume 1, looping, with the video's render texture on the image. Play advances the clip
	/// about one second per second of game time, and after stop it holds.
	/// </summary>
	[Fact]
	public void MovieLoadsTheClipsFilePausedAndPlays()
	{
		QTMovie movie = Get<QTMovie>("Movie");
		VideoTexture video = movie.videoTextureScript;
		Act("Movie AppleLoadMovie 3");
		Assert.Equal(Application.streamingAssetsPath + "/3.m4v", video.videoPaths.Single());
		Assert.True(video.IsPaused);
		Assert.Equal(1f, video.VideoSpeed);
		Assert.Equal(1f, video.VideoVolume);
		Assert.Equal(VideoTexture.VideoLoopType.LoopVideo, video.LoopType);
		Assert.True(movie.movieLoaded);
		Assert.Same(video.RenderTex, movie.img.texture);
		Act("Movie PlayMovie", "wait 1");
		Assert.InRange(video.playTime, 0.9f, 1.1f);
		Act("Movie StopMovie", "wait 1");
		Assert.InRange(video.playTime, 0.9f, 1.1f);
	}
}
