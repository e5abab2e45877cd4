// The host's scenes: each builder makes the objects of one scene and sets the scripts' fields, as
// Unity does when it loads the scene. Art is blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The order is the level numbering: entry i is the level made by the i-th builder in Build, so
	/// desktop is level 0 and video is level 3. Program accepts only these names.
	/// </summary>
	public static readonly string[] names = { "desktop", "title", "loading", "video" };

	/// <summary>Starts afresh on the named scene; LoadLevel builds it anew.</summary>
	public static void Load(string scene)
	{
		// Reset marks every object of an earlier scene destroyed and clears coroutines, time,
		// input and the UI selection, so a second Load starts from an empty world with frameCount
		// 0.
		PlayerLoop.Reset();
		// A level load that a script requests during a frame comes back here through PlayerLoop,
		// once the old scene's objects are destroyed.
		PlayerLoop.loadLevel = Build;
		Application.loadedLevel = Array.IndexOf(names, scene);
		// The scene is built outside any frame while frameCount is still 0, so nothing it shows is
		// printed and no script wakes until Program runs the first frame.
		Build(Application.loadedLevel);
	}

	public static void Build(int level)
	{
		Action[] builders = { Desktop, Title, Loading, Video };
		// builders must stay in the order of names; a level outside 0 to 3 throws
		// IndexOutOfRangeException.
		builders[level]();
	}

	static GameObject Make(string name, GameObject parent, params Type[] types)
	{
		// The new object already carries a RectTransform, which is why the later casts of made
		// objects' transforms to RectTransform hold.
		GameObject g = new GameObject(name);
		if (parent != null)
		{
			g.transform.SetParent(parent.transform, false);
		}
		foreach (Type t in types)
		{
			// A Graphic such as Text or Image adds its own CanvasRenderer here, and the look
			// action reads alpha from that renderer.
			g.AddComponent(t);
		}
		return g;
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		// Before this the object holds only its RectTransform, so the lookup returns the component
		// just added, even when a CanvasRenderer follows it.
		return (T)Make(name, parent, typeof(T)).GetComponent(typeof(T));
	}

	static T Hide<T>(T c) where T : Component
	{
		// Hiding before the first frame keeps the object's scripts asleep, because a frame wakes
		// only scripts whose object is active in the hierarchy.
		c.gameObject.SetActive(false);
		return c;
	}

	static GameObject Hide(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static AudioSource[] Sounds(string name, int count, GameObject parent)
	{
		AudioSource[] sounds = new AudioSource[count];
		for (int i = 0; i < count; i++)
		{
			// Names count from 1, so Sounds("Key", 10, parent) makes Key1 to Key10 under parent.
			sounds[i] = Add<AudioSource>(name + (i + 1), parent);
		}
		return sounds;
	}

	static EnvironmentAudioManager EnvSound(GameObject parent)
	{
		EnvironmentAudioManager env = Add<EnvironmentAudioManager>("EnvSound", parent);
		env.keyboardSFX = Sounds("Key", 10, env.gameObject);
		env.mouseDownSFX = Sounds("MouseDown", 2, env.gameObject);
		env.mouseUpSFX = Sounds("MouseUp", 2, env.gameObject);
		env.enterSFX = Sounds("Enter", 2, env.gameObject);
		env.gurgleSFX = Sounds("Gurgle", 2, env.gameObject);
		return env;
	}

	public static void Desktop()
	{
		// Templates live under this hidden root, so their own scripts never wake. A tile or
		// history line keeps its own active flag, so copies made with Instantiate are active
		// roots.
		GameObject prefabs = Hide(Make("Prefabs", null));
		GameObject cam = Make("MainCamera", null, typeof(Camera), typeof(Vignetting), typeof(Fisheye));
		GameObject ui = Make("Canvas", null, typeof(Canvas));
		GameObject panel = Make("MainPanel", ui);
		((RectTransform)panel.transform).sizeDelta = new Vector2(1024, 768);

		NewUIDatabase db = Add<NewUIDatabase>("Database", panel);
		db.summaryText = Add<Text>("Summary", panel);
		db.myTextField = Add<InputField>("Search", panel);
		GameObject detailWindow = Make("DetailWindow", panel);
		db.detailText = Add<Text>("Detail", detailWindow);
		db.desktopContainer = Make("DesktopIcons", panel);
		db.recycleBin = Make("Bin", panel);
		string[] icons = { "Notes", "Mail", "Photos" };
		for (int i = 0; i < icons.Length; i++)
		{
			// The first two icons go to the desktop and the third, Photos, goes to the recycle
			// bin, so FindIcon has children to search in both containers.
			Make(icons[i], i < 2 ? db.desktopContainer : db.recycleBin);
		}
		db.resultsPanel = Make("Results", panel);
		db.favoritesPanel = Make("Favorites", panel);
		GameObject historyWindow = Hide(Make("HistoryWindow", panel));
		db.historyPanel = Make("History", historyWindow);
		db.historyLinePrefab = Add<Text>("HistoryLine", prefabs);
		db.tilePrefab = Add<ClickyBox>("Tile", prefabs);
		db.tilePrefab.gameObject.AddComponent<Image>();
		// MakeTile finds this Label with GetComponentInChildren and overwrites "clip" with the
		// tile's name, such as Clip2.
		Add<Text>("Label", db.tilePrefab.gameObject).text = "clip";
		// Fills Results with Clip0, Clip1 and Clip2 before the database's Awake has read any
		// record, since MakeTile needs only the template.
		db.FillQuery(new int[] { 0, 1, 2 });

		GameObject settings = Hide(Make("SettingsWindow", panel));
		SettingsWindow sw = settings.AddComponent<SettingsWindow>();
		sw.myDB = db;
		sw.mytoggle = Add<Toggle>("SubsToggle", settings);
		// Both listeners drop the bool. Toggle fires onValueChanged only when isOn really changes,
		// so each click calls the handler once.
		sw.mytoggle.onValueChanged.AddListener(on => sw.ChangeSubsOption());
		sw.glareToggle = Add<Toggle>("GlareToggle", settings);
		sw.glareToggle.onValueChanged.AddListener(on => sw.ChangeGlareoption());
		sw.dirtImage = Add<Image>("Dirt", ui);
		sw.dirtImage.gameObject.AddComponent<DirtFlickerNonFluro>();
		sw.scanImage = Add<Image>("Scan", ui);
		sw.reflectionImage = Add<RawImage>("Reflection", ui);
		sw.fishEye = cam.GetComponent<Fisheye>();
		sw.chroma = cam.GetComponent<Vignetting>();
		ToggleGUI settingsButton = Add<ToggleGUI>("SettingsButton", panel);
		settingsButton.obj = settings;

		GameObject fragmentWindow = Make("Fragments", panel);
		FragmentManager fm = fragmentWindow.AddComponent<FragmentManager>();
		fm.myDB = db;
		// The five fragments match the five plotFlags. RefreshContent reads plotFlags[i] for every
		// fragment, so more fragments would overrun that array.
		fm.fragments = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			fm.fragments[i] = Hide(Make("Fragment" + (i + 1), fragmentWindow));
		}

		EmotionManager em = cam.AddComponent<EmotionManager>();
		em.musicForDucking = Add<AudioSource>("Music", cam);
		em.lightFACE = new Light[3];
		for (int i = 0; i < 3; i++)
		{
			em.lightFACE[i] = Hide(Add<Light>("FlareLight" + (i + 1), null));
		}
		em.lightSound = Sounds("FlareSound", 3, cam);
		em.dullScreen = Hide(Add<CanvasGroup>("DullScreen", ui));
		em.dullScreen.alpha = 0;
		em.environmentSounds = Sounds("Ambience", 2, cam);
		foreach (AudioSource s in em.environmentSounds)
		{
			s.gameObject.AddComponent<SoundMemory>();
		}
		em.reflectionImage = sw.reflectionImage;
		EnvironmentAudioManager env = EnvSound(panel);

		Light faceLight = Add<Light>("FaceLight", null);
		LightFlicker flicker = faceLight.gameObject.AddComponent<LightFlicker>();
		flicker.myLight = faceLight;

		GameObject chatWindow = Hide(Make("ChatWindow", panel));
		ChatBox chat = Add<ChatBox>("Chat", chatWindow);
		chat.faceLight = faceLight;
		chat.chimeSFX = Add<AudioSource>("Chime", chatWindow);
		// These strings are paired by index with acceptableStringsBooleans: the first maps to true
		// and the second to false.
		chat.acceptableStrings = new string[] { "sim", "não" };
		chat.acceptableStringsBooleans = new bool[] { true, false };
		chat.myInputField = Add<InputField>("ChatInput", chatWindow);
		// InputField.Type invokes onValueChanged after each accepted key or backspace, so
		// MakeNoise runs once per key typed.
		chat.myInputField.onValueChanged.AddListener(text => chat.MakeNoise());
		chat.userOfflineMsg = Hide(Add<Image>("OfflineMsg", chatWindow));
		chat.myChatButton = Hide(Add<Button>("ChatButton", chatWindow));
		chat.myTextContainer = Add<Image>("ChatLines", Make("ChatScroll", chatWindow, typeof(ScrollRect)));
		chat.textPrefab = Add<Text>("ChatLine", prefabs);
		chat.myEmotionManager = em;
		chat.myEnvSound = env;
		ChatIconMaster chatIcon = Add<ChatIconMaster>("ChatIcon", db.desktopContainer);
		((Image)chatIcon.gameObject.AddComponent(typeof(Image))).color = new Color(1f, 1f, 1f, 0f);
		chatIcon.soundFX = Add<AudioSource>("ChatIconSound", chatIcon.gameObject);
		((ToggleGUI)chatIcon.gameObject.AddComponent(typeof(ToggleGUI))).obj = chatWindow;

		GameObject othelloWindow = Make("OthelloWindow", panel);
		OthelloController othello = Add<OthelloController>("Othello", othelloWindow);
		// The cell template carries a Button, an Image and an OthelloButton. buttonArray starts
		// with 64 empty slots, and Program's Find reads CellN from it for N from 0 to 63.
		othello.buttonPrefab = (Button)Make("Cell", prefabs, typeof(Button), typeof(Image), typeof(OthelloButton)).GetComponent(typeof(Button));
		othello.buttonArray = new OthelloButton[64];
		othello.myText = Add<Text>("Turn", othelloWindow);
		othello.redText = Add<Text>("RedScore", othelloWindow);
		othello.blueText = Add<Text>("BlueScore", othelloWindow);
		othello.winPanel = Hide(Make("WinPanel", othelloWindow));
		Add<Text>("WinText", othello.winPanel);
		othello.redSprite = new Texture2D(32, 32);
		othello.blueSprite = new Texture2D(32, 32);
		othello.tile = new Texture2D(32, 32);
		othello.cross = new Texture2D(32, 32);
		othello.winSoundFX = Add<AudioSource>("WinSound", othelloWindow);
		othello.myDB = db;

		SaveLoad saveLoad = Add<SaveLoad>("SaveLoad", panel);
		saveLoad.myMegaDatabase = db;
		saveLoad.myChatContainer = chat.myTextContainer.gameObject;
		saveLoad.myChatBox = chat;
		saveLoad.myChatIcon = chatIcon;
		saveLoad.windows = new GameObject[] { chatWindow, detailWindow, settings, othelloWindow, historyWindow };
		for (int i = 0; i < saveLoad.windows.Length; i++)
		{
			// Each window's position comes from its index: the settings window, index 2, sits at
			// (200, 80, 0).
			saveLoad.windows[i].transform.position = new Vector3(100 * i, 40 * i, 0);
		}
		saveLoad.detailWindow = detailWindow;
		saveLoad.settingsWindow = sw;
		saveLoad.fragmentWindow = fm;

		TransitionManager transition = Add<TransitionManager>("Transition", panel);
		transition.myDB = db;
		transition.myChat = chat;
		transition.creditsCamera = Hide(Add<Camera>("CreditsCamera", null));
		transition.fTube1 = Add<FluroTubeManager>("Tube1", null);
		transition.fTube2 = Add<FluroTubeManager>("Tube2", null);
		transition.myFish = sw.fishEye;
		transition.mySaveLoad = saveLoad;
		transition.myParentPanel = (RectTransform)panel.transform;
		transition.faceLight = flicker;
		transition.myEmotionManager = em;
		transition.ftb = Hide(Add<Image>("FadeBlack", ui));
		transition.ftw = Hide(Add<Image>("FadeWhite", ui));
		transition.soundFX = Add<AudioSource>("QuitSound", panel);

		// The history button gets the hidden HistoryWindow, not the History panel inside it that
		// DrawHistoryList fills.
		Add<ShowBackLogScreen>("HistoryButton", panel).historyPanel = historyWindow;
		PlatformSpecificButtonChoice choice = Add<PlatformSpecificButtonChoice>("ButtonChoice", panel);
		choice.appleButton = Add<Button>("AppleButton", choice.gameObject);
		choice.pcButton = Add<Button>("PCButton", choice.gameObject);
		Add<Text>("Tooltip", panel).gameObject.AddComponent<TurnOffWhenInvisible>();

		QTMovie movie = Add<QTMovie>("Movie", detailWindow);
		// No video path is set, so VideoTexture's Start loads nothing here.
		movie.videoTextureScript = movie.gameObject.AddComponent<VideoTexture>();
		movie.img = Add<RawImage>("MovieImage", detailWindow);
	}

	public static void Title()
	{
		GameObject ui = Make("Canvas", null, typeof(Canvas));
		// Each character becomes one Text, Letter1 to Letter6, and each TitleLetter is linked to
		// the next in reading order.
		string letters = "INÍCIO";
		TitleLetter previous = null;
		for (int i = 0; i < letters.Length; i++)
		{
			Text text = Add<Text>("Letter" + (i + 1), ui);
			text.text = letters.Substring(i, 1);
			text.gameObject.AddComponent<TurnOffWhenInvisible>();
			TitleLetter letter = text.gameObject.AddComponent<TitleLetter>();
			if (previous != null)
			{
				previous.nextLetter = letter;
			}
			previous = letter;
		}
		// previous now holds the last letter; an empty letters string would leave it null and
		// throw here.
		previous.iAmTheLastOne = true;
		previous.gameCamera = Hide(Add<Camera>("GameCamera", null));
		previous.theCanvas = Hide(Add<Canvas>("GameCanvas", null));
		previous.crossFader = Hide(Add<Image>("CrossFader", ui));
		previous.mySoundFX = Add<AudioSource>("TitleSound", null);
		previous.mySoundFX.gameObject.AddComponent<AudioFader>().pitchShift = 0.5f;
		previous.mynewMusic = Add<AudioSource>("NewMusic", null);
	}

	public static void Loading()
	{
		GameObject ui = Make("Canvas", null, typeof(Canvas));
		Text label = Add<Text>("Label", ui);
		label.text = "Carregando";
		label.gameObject.AddComponent<AnimatedLoad>();
		LoadingBar bar = Add<LoadingBar>("LoadingBar", ui);
		bar.loadBar = Add<Image>("Bar", bar.gameObject);
		// The loading scene gets its own EnvSound group, built as in the desktop scene but under
		// the canvas.
		bar.envSound = EnvSound(ui);
	}

	public static void Video()
	{
		// The video scene builds no canvas, only a camera and three script objects; SpeedVideo
		// puts a VideoTexture and setSpeed on one object.
		Make("MainCamera", null, typeof(Camera));
		Make("Samples", null, typeof(createFromJavascript));
		Make("DemoVideo", null, typeof(TestVideo));
		Make("SpeedVideo", null, typeof(VideoTexture), typeof(setSpeed));
	}
}
