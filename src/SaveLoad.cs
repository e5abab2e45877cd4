/*
 * Copies game state from the database, the chat, the windows and the icon containers into a
 * SaveData object, then writes it with BinaryFormatter. Load reads the file back and pushes each
 * value into the same objects. The parameterless Save, Load, SaveExists and DeleteSave all build
 * one path: persistentDataPath plus currentFilePath. Much of the state is kept as parallel arrays,
 * where one index describes the same record, window, icon or chat line. Because of this, the order
 * of dataUID, windows and container children must match between saving and loading.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Array = UnityScript.Lang.Array;

[Serializable]
public class SaveLoad : MonoBehaviour
{
    /// <summary>
    /// A file name only; the parameterless methods prefix it with Application.persistentDataPath
    /// and a slash.
    /// </summary>
    public string currentFilePath = "SaveData.cjc";
    public NewUIDatabase myMegaDatabase;
    public GameObject myChatContainer;
    public ChatBox myChatBox;
    public ChatIconMaster myChatIcon;
    /// <summary>
    /// Order matters: saved position and open-state arrays are matched to this array by index. Load
    /// expects at least as many saved entries as there are windows here.
    /// </summary>
    public GameObject[] windows;
    public GameObject detailWindow;
    public SettingsWindow settingsWindow;
    public FragmentManager fragmentWindow;

    public virtual void Awake()
    {
        // make sure deserializer can read changes to c# code
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

    }

    public virtual void Start()
    {
        
    }

    public virtual void Update()
    {
        
    }

    public virtual void Save()
    {
        // good for active builds
        string filePath = Application.persistentDataPath + "/" + currentFilePath;
        Save(filePath);
    }



    /// <summary>
    /// Prints element 4 of every dataUID record, the same element Save stores as a flag, followed
    /// by every history entry.
    /// </summary>
    public virtual void DebugDump()
    {
        int probeIndex = 0;
        foreach (ArrayList probe in myMegaDatabase.dataUID)
        {
            print("flag(" + probeIndex + ") = " + probe[4]);

            probeIndex = (probeIndex + 1);
        }
        foreach (string s in myMegaDatabase.historyList)
        {
            print("history: " + s);
        }
    }
	
    public virtual void Save(string filePath)
    {        
        SaveData saveData = new SaveData();

		// prepare tags and flags
		
		Array playerTags = new Array();
		Array playerFlags = new Array();
		
		int counter = 0;
		// Element 7 becomes the tag and element 4 the flag. The shared counter keeps both arrays
		// aligned with dataUID order, which Load relies on.
		foreach (ArrayList probe in myMegaDatabase.dataUID)
		{
			playerTags[counter] = probe[7];
			playerFlags[counter] = probe[4];
			
			counter = (counter + 1);
		}
		
		// Prepare desktop and bin.
		
		Array desktopArray = new Array();
		Array deskX = new Array();
		Array deskY = new Array();
		
		Array binArray = new Array();
		Array backX = new Array();
		Array backY = new Array();
		
		RectTransform rect = null;
		
		// Each bin child adds its name and anchored x and y at the same index of three parallel
		// arrays. Every child must carry a RectTransform.
		foreach(Transform t in myMegaDatabase.recycleBin.transform)
		{
			binArray.Add(t.gameObject.name);
			rect = (RectTransform)t.GetComponent(typeof(RectTransform));
			backX.Add(rect.anchoredPosition.x);
			backY.Add(rect.anchoredPosition.y);
		}
		
		foreach(Transform t in myMegaDatabase.desktopContainer.transform)
		{
			desktopArray.Add(t.gameObject.name);
			rect = (RectTransform)t.GetComponent(typeof(RectTransform));
			deskX.Add(rect.anchoredPosition.x);
			deskY.Add(rect.anchoredPosition.y);
		}
		
		// put datas into saveData structure to be saved, and returned when loaded
		
		saveData.subtitlesEnabled = myMegaDatabase.subtitlesEnabled;
		saveData.glareEnabled = myMegaDatabase.glareEnabled;
		
        saveData.dbMaxQuery = myMegaDatabase.databaseMaximumQuery;
        saveData.queryText = myMegaDatabase.summaryText.text;
        // ToBuiltin converts the UnityScript arrays into typed .NET arrays for the SaveData
        // fields.
        saveData.playerTags = ((string[])(playerTags.ToBuiltin(typeof(string))));
        saveData.playerFlags = ((bool[])(playerFlags.ToBuiltin(typeof(bool))));

        saveData.playerHistory = ((string[])(myMegaDatabase.historyList.ToBuiltin(typeof(string))));

        // refreshFaves runs before favedClips is read, so anything it updates is included in the
        // save.
        myMegaDatabase.refreshFaves();
        saveData.playerFaves = ((int[])(myMegaDatabase.favedClips.ToBuiltin(typeof(int))));
        saveData.lastWatchedID = myMegaDatabase.lastMovieWatched;

        saveData.playerQuery = ((int[])(myMegaDatabase.RecordQuery().ToBuiltin(typeof(int))));
        saveData.finishedGame = myMegaDatabase.finishedGame;
		
		saveData.iconsInDesktop = ((string[])(desktopArray.ToBuiltin(typeof(string))));
		saveData.positionsInDesktopX = ((float[])(deskX.ToBuiltin(typeof(float))));
		saveData.positionsInDesktopY = ((float[])(deskY.ToBuiltin(typeof(float))));
		
		saveData.iconsInBin = ((string[])(binArray.ToBuiltin(typeof(string))));
		saveData.positionsInBinX = ((float[])(backX.ToBuiltin(typeof(float))));
		saveData.positionsInBinY = ((float[])(backY.ToBuiltin(typeof(float))));
		
		// Store window info
		 
		Array windowPos_X = new Array();
		Array windowPos_Y = new Array();
		Array windowActive = new Array();

		// World positions are stored, not anchored ones, and z is dropped; Load keeps each
		// window's current z. activeInHierarchy is false when a parent is inactive, so such a
		// window saves as closed.
		foreach (GameObject g in windows)
		{
			windowPos_X.Add(g.transform.position.x);
			windowPos_Y.Add(g.transform.position.y);
			
			windowActive.Add(g.activeInHierarchy);
		}

		saveData.windowsPositionsX = ((float[])(windowPos_X.ToBuiltin(typeof(float))));
		saveData.windowsPositionsY = ((float[])(windowPos_Y.ToBuiltin(typeof(float))));
		saveData.windowsOpen = ((bool[])(windowActive.ToBuiltin(typeof(bool))));
		
		// Search and detail state
		
		saveData.searchString = myMegaDatabase.myTextField.text;
		saveData.detailID = myMegaDatabase.lastDetailID;
		
		// grab text from the chat container
		// grab text + color of text associated with chat container

		Array txtArray = new Array();
		Array txtColor = new Array();

		Text tempText;

		// Every chat child needs a Text component. Colours are matched by exact equality with
		// grey, red and blue, and anything else is stored as "dGrey". Load turns that into (0.2,
		// 0.2, 0.2), so a green line, for example, comes back dark grey.
		foreach(Transform t in myChatContainer.transform)
		{
			tempText = ((Text)(t.GetComponent(typeof(Text))));
			txtArray.Add(tempText.text);

			if (tempText.color == Color.grey)
			{
				txtColor.Add("grey");
			}
			else if (tempText.color == Color.red)
			{
				txtColor.Add("red");
			}
			else if (tempText.color == Color.blue)
			{
				txtColor.Add("blue");
			}
			else
			{
				txtColor.Add("dGrey");
			}


		}

		saveData.chatStrings = ((string[])(txtArray.ToBuiltin(typeof(string))));
		saveData.chatColors = ((string[])(txtColor.ToBuiltin(typeof(string))));

		saveData.chatResponse = myChatBox.waitingForResponse;
		saveData.chatState = myChatBox.state;
		saveData.chatButton = myChatBox.myChatButton.gameObject.activeSelf;
		saveData.chatInputActive = myChatBox.myInputField.interactable;

		// Finalize the scrollback
		
		
		
		
        FileStream file = File.Open(filePath, FileMode.Create);
        BinaryFormatter bf = new BinaryFormatter();
		
		// See: http://stackoverflow.com/questions/661871/system-runtime-serialization-serializationexception-type-not-found-when-trying
        // Deserialize.  Need to write a custom version deserialize to do so. Save file would break.
        bf.Binder = new VersionDeserializationBinder();

        // The finally block closes the file even when Serialize throws; the exception still
        // reaches the caller.
        try
        {
            bf.Serialize(file, saveData);
        }
        finally
        {
            file.Close();
        }
    }

    public virtual void Load()
    {
        // good for active builds
        string filePath = Application.persistentDataPath + "/" + currentFilePath;


        Load(filePath);
    }
    
	/// <summary>
	/// Checks the same path that the parameterless Save and Load use.
	/// </summary>
	public virtual bool SaveExists()
	{
		string  filePath = Application.persistentDataPath + "/" + currentFilePath;
		
		return File.Exists(filePath);
	}
	
	public virtual void DeleteSave()
	{
		string  filePath = Application.persistentDataPath + "/" + currentFilePath;
		
		// Deleting only when the file exists avoids an error when there is no save.
		if (File.Exists(filePath))
		{
			File.Delete(filePath);
		}
	}

    /// <summary>
    /// FileMode.Open throws if the file is missing, so callers can check SaveExists first.
    /// </summary>
    public virtual void Load(string filePath)
    {
        SaveData saveData = new SaveData();
        FileStream file = File.Open(filePath, FileMode.Open);

        BinaryFormatter bf = new BinaryFormatter();

        // See: http://stackoverflow.com/questions/661871/system-runtime-serialization-serializationexception-type-not-found-when-trying
        // Deserialize.  Need to write a custom version deserialize to do so. Save file would break.
        bf.Binder = new VersionDeserializationBinder();
        try
        {
            // The cast throws if the file holds some other type.
            saveData = ((SaveData)(bf.Deserialize(file)));
        }
        finally
        {
            file.Close();
        }
        
        myMegaDatabase.favedClips = saveData.playerFaves;

        myMegaDatabase.historyList = saveData.playerHistory;
        
        myMegaDatabase.databaseMaximumQuery = saveData.dbMaxQuery;

        myMegaDatabase.summaryText.text = saveData.queryText;
        
        // Load tags, flags, & replay count
        myMegaDatabase.recordsRead = 0;
        string[] tempTags = saveData.playerTags;
        bool[] tempFlags = saveData.playerFlags;
        int counter = 0;
        foreach (ArrayList probe in myMegaDatabase.dataUID)
        {
            // The saved tag and flag arrays must have at least as many entries as dataUID.
            probe[7] = tempTags[counter];
            probe[4] = tempFlags[counter];

            counter = counter + 1;
            // The static Equals is true only when the element is a boxed true. For example, a read
            // record whose element 12 is true raises recordsRead by one and sets plotFlags[2] to
            // 1. The plot flags are only ever set here, never cleared.
            if (Equals(probe[4], true))
            {
                myMegaDatabase.recordsRead = myMegaDatabase.recordsRead + 1;
				
				if (Equals(probe[10], true))
				{
					myMegaDatabase.plotFlags[0] = 1;
				}
				if (Equals(probe[11], true))
				{
					myMegaDatabase.plotFlags[1] = 1;
				}
				if (Equals(probe[12], true))
				{
					myMegaDatabase.plotFlags[2] = 1;
				}
				if (Equals(probe[13], true))
				{
					myMegaDatabase.plotFlags[3] = 1;
				}
				if (Equals(probe[14], true))
				{
					myMegaDatabase.plotFlags[4] = 1;
				}
            }
        }
        // Redrawing happens after historyList and favedClips have been replaced, so the views show
        // the loaded data.
        myMegaDatabase.DrawHistoryList();
        myMegaDatabase.FillFavorites();
		
		myMegaDatabase.lastMovieWatched = saveData.lastWatchedID;
		myMegaDatabase.subtitlesEnabled = saveData.subtitlesEnabled;
		myMegaDatabase.glareEnabled = saveData.glareEnabled;
		
		// Restore last search terms
		
		myMegaDatabase.lastDetailID = saveData.detailID;
		myMegaDatabase.myTextField.text = saveData.searchString;
		
		// overwrite db query with detailID;
		myMegaDatabase.FillQuery(saveData.playerQuery);
		
		myMegaDatabase.DoTextBox(myMegaDatabase.lastDetailID, myMegaDatabase.lastClickyBox);
		
		
		// load score and endGame state
        myMegaDatabase.finishedGame = saveData.finishedGame;
		
		//load windows
		
		int counterStart = 0;
		// The loop restores each window's x and y with its current z, then shows or hides it by
		// its saved open flag.
		foreach (GameObject g in windows)
		{
			g.transform.position = new Vector3(saveData.windowsPositionsX[counterStart], saveData.windowsPositionsY[counterStart], g.transform.position.z);
			g.SetActive(saveData.windowsOpen[counterStart]);
			counterStart = (counterStart + 1);
		}
		
		// An active chat icon is marked as already initialized and faded and set to full white.
		if (myChatIcon.gameObject.activeSelf == true)
		{
			myChatIcon.initialized = true;
			myChatIcon.faded = true;
			((Image)myChatIcon.GetComponent(typeof(Image))).color = Color.white;
		}
		
		// Icon names and positions are only stored on the database here; no icon is moved by this
		// method.
		myMegaDatabase.savedIconsDesktop = saveData.iconsInDesktop;
		myMegaDatabase.savedIconsBin = saveData.iconsInBin;
		
		myMegaDatabase.savedIconsDesktop_PosX = saveData.positionsInDesktopX;
		myMegaDatabase.savedIconsDesktop_PosY = saveData.positionsInDesktopY;
		myMegaDatabase.savedIconsBin_PosX = saveData.positionsInBinX;
		myMegaDatabase.savedIconsBin_PosY = saveData.positionsInBinY;
		
		// load settings
		settingsWindow.RefreshSettings();
		fragmentWindow.RefreshContent();
		
		//chat scrollback
		
		counterStart = 0;
		Color tempColor;
		// Chat lines are replayed in their saved order through ReloadAddText. Any colour name
		// other than grey, red or blue gives dark grey.
		foreach (string s in saveData.chatStrings)
		{
			tempColor = new Color(0f, 0f, 0f);
			if (saveData.chatColors[counterStart] == "grey")
			{
				tempColor = Color.grey;
			}
			else if (saveData.chatColors[counterStart] == "red")
			{
				tempColor = Color.red;
			}
			else if (saveData.chatColors[counterStart] == "blue")
			{
				tempColor = Color.blue;
			}
			else // default
			{
				tempColor = new Color(0.2f, 0.2f, 0.2f);
			}

			myChatBox.ReloadAddText(s, tempColor);

			counterStart = counterStart + 1;
		}
		
		// firstTime is cleared only when at least one line was restored.
		if (counterStart > 0) // initialized?
		{
			myChatBox.firstTime = false;
		}
		
		myChatBox.waitingForResponse = saveData.chatResponse;
		myChatBox.state = saveData.chatState;
		// waitTilTime is reset to zero for the restored chat state.
		myChatBox.waitTilTime = 0;
		
		myChatBox.myInputField.interactable = saveData.chatInputActive;
		
		myChatBox.myChatButton.gameObject.SetActive(saveData.chatButton);
		
    }
}
