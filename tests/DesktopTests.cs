/*
 * Drives the desktop scene through scripted action strings and checks the database component and
 * other objects afterwards. The tests cover opening a result tile, adding favourites, the settings
 * toggles, printed sound and look output, and the save-file helpers. The longest test changes many
 * pieces of state, saves, loads a fresh copy of the scene, loads the save, and compares each
 * piece. xUnit builds a new instance for every test, so the constructor gives each test its own
 * freshly loaded scene and save folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DesktopTests : SceneTest
{
	NewUIDatabase db;

	public DesktopTests()
	{
		Load("desktop");
		db = Get<NewUIDatabase>("Database");
	}

	static Transform Child(GameObject panel, int index)
	{
		return panel.transform.GetChild(index);
	}

	[Fact]
	public void ClickingATileOpensItsRecordAndGreysIt()
	{
		ClickyBox tile = Get<ClickyBox>("Results/Clip2");
		// The tile is clicked twice, yet the asserts expect recordsRead to be 1, so opening the
		// same record again is not counted a second time.
		Act("Results/Clip2 JustBeenClicked", "Results/Clip2 JustBeenClicked", "Database DoTextBox 5");
		Assert.Equal("Entrevista 3\nA terceira gravação da entrevista.", db.detailText.text);
		// Index 4 of the third record's list turns true once its record has been opened.
		Assert.Equal(true, ((ArrayList)db.dataUID[2])[4]);
		Assert.Equal(1, db.recordsRead);
		Assert.Equal(new int[] { 0, 0, 1, 0, 1 }, db.plotFlags);
		Assert.Equal(2, db.lastDetailID);
		// An opened tile is greyed to 0.75 and loses its child objects.
		Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 1f), ((Image)tile.GetComponent(typeof(Image))).color);
		Assert.Equal(0, tile.transform.childCount);
		// Clip2 is added twice and Clip0 once, but only two favourites result and Clip2 stays
		// first, so a repeated add is ignored.
		Act("Results/Clip2 AddToFavorites", "Results/Clip0 AddToFavorites", "Results/Clip2 AddToFavorites");
		Assert.Equal(2, db.favoritesPanel.transform.childCount);
		Assert.Equal("Clip2", Child(db.favoritesPanel, 0).name);
	}

	[Fact]
	public void SettingsToggles()
	{
		// Set directly so the toggle's state when the window opens shows that the window reads the
		// database's subtitle flag.
		db.subtitlesEnabled = true;
		Act("SettingsButton Toggle");
		SettingsWindow settings = Get<SettingsWindow>("SettingsWindow");
		Assert.True(settings.mytoggle.isOn);
		Act("SubsToggle Click");
		Assert.False(db.subtitlesEnabled);
		Act("GlareToggle Click");
		Assert.True(db.glareEnabled);
		// One glare click turns glareEnabled on and disables these five effects. A second click
		// enables them again.
		Behaviour[] effects = { settings.dirtImage, settings.scanImage, settings.reflectionImage, settings.fishEye, settings.chroma };
		Assert.All(effects, e => Assert.False(e.enabled));
		Act("GlareToggle Click");
		Assert.All(effects, e => Assert.True(e.enabled));
	}

	[Fact]
	public void LoadRestoresWhatSaveWrote()
	{
		// Builds state through actions: a record read, a favourite, the subtitle toggle, a search
		// term and a chat reply. The 4.1 second wait gives the chat time to answer before the
		// snapshot.
		Act("Results/Clip1 JustBeenClicked", "Results/Clip1 AddToFavorites", "SettingsButton Toggle", "SubsToggle Click");
		Act("Search Type fita", "ChatIcon Toggle", "ChatInput Type sim", "Chat SubmitChat", "wait 4.1");
		((ArrayList)db.dataUID[0])[7] = "suspeito";
		// These fields are set directly because no action in this test changes them.
		db.historyList.Add("mãe");
		db.summaryText.text = "2 resultados";
		db.databaseMaximumQuery = 7;
		db.lastMovieWatched = 2;
		db.FillQuery(new int[] { 2, 0 });
		GameObject.Find("OthelloWindow").transform.position = new Vector3(30, 40, 0);
		RectTransform notes = (RectTransform)GameObject.Find("Notes").transform;
		// The notes object is moved into the recycle bin. After loading it is looked up as
		// "Bin/Notes", so the save must keep both its parent and its anchored position.
		notes.SetParent(db.recycleBin.transform);
		notes.anchoredPosition = new Vector2(5, 6);
		// Chat lines are captured before saving so they can be compared with the lines after
		// loading.
		List<string> chatLines = ChatLines();
		Act("SaveLoad Save");
		// The file lands in the unique temp folder that Load chose for this test.
		Assert.True(File.Exists(Application.persistentDataPath + "/SaveData.cjc"));

		// The scene is reloaded directly rather than through Load, which would pick a new
		// persistentDataPath and lose the save file.
		Scenes.Load("desktop");
		PlayerLoop.Frame();
		Act("SaveLoad Load", "wait 1");
		Assert.Equal(chatLines, ChatLines());
		// The old references belong to the discarded scene, so the components are fetched again.
		db = Get<NewUIDatabase>("Database");
		ChatBox chat = Get<ChatBox>("Chat");
		Assert.Equal("suspeito", ((ArrayList)db.dataUID[0])[7]);
		Assert.Equal(true, ((ArrayList)db.dataUID[1])[4]);
		Assert.Equal(1, db.recordsRead);
		Assert.Equal(1, db.plotFlags[1]);
		Assert.True(GameObject.Find("Fragments/Fragment2").activeSelf);
		Assert.Equal("Clip1", Child(db.favoritesPanel, 0).name);
		Assert.Equal("mãe", ((Text)Child(db.historyPanel, 0).GetComponent(typeof(Text))).text);
		Assert.Equal(new int[] { 2, 0 }, db.RecordQuery().ToBuiltin(typeof(int)));
		Assert.Equal("fita", db.myTextField.text);
		Assert.Equal("2 resultados", db.summaryText.text);
		Assert.Equal(7, db.databaseMaximumQuery);
		Assert.Equal(2, db.lastMovieWatched);
		Assert.StartsWith("Entrevista 2", db.detailText.text);
		Assert.True(db.subtitlesEnabled);
		Assert.True(Get<SettingsWindow>("SettingsWindow").mytoggle.isOn);
		Assert.Equal(30, GameObject.Find("OthelloWindow").transform.position.x);
		notes = (RectTransform)GameObject.Find("Bin/Notes").transform;
		Assert.Equal(new Vector2(5, 6), notes.anchoredPosition);
		Assert.Equal("MotherQuestion", chat.state);
		Assert.True(chat.myInputField.interactable);
		Transform lines = chat.myTextContainer.transform;
		// Counts from the bottom of the chat. Line(1) is the last child and Line(3) is the third
		// from last.
		Text Line(int back) => (Text)lines.GetChild(lines.childCount - back).GetComponent(typeof(Text));
		Assert.Equal("o que ela fez?", Line(1).text);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f), Line(1).color);
		Assert.Equal(Color.red, Line(3).color);
		Assert.Equal(Color.blue, Line(5).color);
		Assert.Equal(Color.white, ((Image)Get<ChatIconMaster>("ChatIcon").GetComponent(typeof(Image))).color);
	}

	[Fact]
	public void TheStartShowsSoundsAndWhatALookSees()
	{
		// Captures the console text written while these actions run.
		string output = Printed("ChatIcon Toggle", "ChatInput Type s", "SettingsButton Toggle", "GlareToggle Click", "ButtonChoice SelectButton", "look Dirt", "look PCButton");
		Assert.Matches(@"Key\d+ plays, pan -0\.52\n", output);
		// The alpha part accepts any number, including a negative one. Only the RGB values and the
		// disabled state are pinned.
		Assert.Matches(@"Dirt Image: color=\(1, 1, 1, -?[\d.]+\), enabled=False\n", output);
		Assert.Contains("Dirt CanvasRenderer: alpha=1\n", output);
		Assert.Contains("PCButton Button: interactable=True, enabled=True, selected\n", output);
	}

	[Fact]
	public void SaveExistsDeleteSaveAndDebugDump()
	{
		SaveLoad saveLoad = Get<SaveLoad>("SaveLoad");
		// Each test's save folder is new, so no save exists at the start.
		Assert.False(saveLoad.SaveExists());
		Act("Results/Clip0 JustBeenClicked", "SaveLoad Save");
		Assert.True(saveLoad.SaveExists());
		// Clicking Clip0 set flag 0, which DebugDump prints before DeleteSave removes the file.
		string output = Printed("SaveLoad DebugDump", "SaveLoad DeleteSave");
		Assert.Contains("flag(0) = True", output);
		Assert.Contains("flag(1) = False", output);
		Assert.False(saveLoad.SaveExists());
	}
}
