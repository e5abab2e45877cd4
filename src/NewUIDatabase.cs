using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Array = UnityScript.Lang.Array;
/// <summary>
/// The clip database: one ArrayList per record, read from StreamingAssets/database.txt, with the
/// panels that show its records, favourites, query and history. Record columns: 0 name, 1 text,
/// 4 viewed, 7 the player's tag, 10 to 14 the record's plot flags.
/// </summary>
[Serializable]
public class NewUIDatabase : MonoBehaviour
{
	public ArrayList dataUID = new ArrayList();
	public Array historyList = new Array();
	public Array favedClips = new Array();
	public int[] plotFlags = new int[5];
	public int recordsRead;
	public int databaseMaximumQuery;
	public int lastMovieWatched;
	public int lastDetailID = -1;
	public bool subtitlesEnabled;
	public bool glareEnabled;
	public bool finishedGame;
	public Text summaryText;
	public Text detailText;
	public InputField myTextField;
	public GameObject recycleBin;
	public GameObject desktopContainer;
	public GameObject resultsPanel;
	public GameObject favoritesPanel;
	public GameObject historyPanel;
	public ClickyBox tilePrefab;
	public Text historyLinePrefab;
	public ClickyBox lastClickyBox;
	public string[] savedIconsDesktop;
	public string[] savedIconsBin;
	public float[] savedIconsDesktop_PosX;
	public float[] savedIconsDesktop_PosY;
	public float[] savedIconsBin_PosX;
	public float[] savedIconsBin_PosY;
	
	public virtual  void  Awake (){
		foreach (string line in File.ReadAllLines(Application.streamingAssetsPath + "/database.txt"))
		{
			ArrayList record = new ArrayList();
			foreach (string column in line.Split('\t'))
			{
				if (column == "True" || column == "False")
				{
					record.Add(column == "True");
				}
				else
				{
					record.Add(column);
				}
			}
			dataUID.Add(record);
		}
	}
	
	public virtual  void  Start (){
	}
	
	public virtual  void  Update (){
		// Icons restored by Load are put back once, on the next frame.
		if (savedIconsDesktop != null || savedIconsBin != null)
		{
			PlaceIcons(savedIconsDesktop, savedIconsDesktop_PosX, savedIconsDesktop_PosY, desktopContainer);
			PlaceIcons(savedIconsBin, savedIconsBin_PosX, savedIconsBin_PosY, recycleBin);
			savedIconsDesktop = null;
			savedIconsBin = null;
		}
	}
	
	public virtual  void  PlaceIcons ( string[] names ,   float[] posX ,   float[] posY ,   GameObject container  ){
		for (int i = 0; names != null && i < names.Length; i++)
		{
			Transform icon = FindIcon(desktopContainer, names[i]) ?? FindIcon(recycleBin, names[i]);
			if (icon != null)
			{
				icon.SetParent(container.transform, false);
				((RectTransform)icon.GetComponent(typeof(RectTransform))).anchoredPosition = new Vector2(posX[i], posY[i]);
			}
		}
	}
	
	public virtual  Transform  FindIcon ( GameObject container ,   string iconName  ){
		foreach (Transform t in container.transform)
		{
			if (t.gameObject.name == iconName)
			{
				return t;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Opens the record in the detail box; a record seen for the first time counts as read and sets
	/// its plot flags. An index that is no record does nothing.
	/// </summary>
	public virtual  void  DoTextBox ( int index ,   ClickyBox box  ){
		if (index < 0 || index >= dataUID.Count)
		{
			return;
		}
		ArrayList record = (ArrayList)dataUID[index];
		detailText.text = record[0] + "\n" + record[1];
		lastDetailID = index;
		lastClickyBox = box;
		if (!Equals(record[4], true))
		{
			record[4] = true;
			recordsRead = recordsRead + 1;
			for (int i = 0; i < plotFlags.Length; i++)
			{
				if (Equals(record[10 + i], true))
				{
					plotFlags[i] = 1;
				}
			}
		}
		if (box != null)
		{
			box.MakeOld();
		}
	}
	
	public virtual  void  FavoriteClip ( int index  ){
		foreach (int faved in favedClips)
		{
			if (faved == index)
			{
				return;
			}
		}
		favedClips.Add(index);
		FillFavorites();
	}
	
	public virtual  void  FillFavorites (){
		ClearPanel(favoritesPanel);
		foreach (int index in favedClips)
		{
			MakeTile(favoritesPanel, index);
		}
	}
	
	/// <summary>
	/// Pulls favedClips from the tiles in the favourites panel.
	/// </summary>
	public virtual  void  refreshFaves (){
		favedClips = RecordTiles(favoritesPanel);
	}
	
	public virtual  Array  RecordQuery (){
		return RecordTiles(resultsPanel);
	}
	
	public virtual  void  FillQuery ( int[] indices  ){
		ClearPanel(resultsPanel);
		foreach (int index in indices)
		{
			MakeTile(resultsPanel, index);
		}
	}
	
	public virtual  void  DrawHistoryList (){
		ClearPanel(historyPanel);
		foreach (string search in historyList)
		{
			Text line = Instantiate(historyLinePrefab);
			line.transform.SetParent(historyPanel.transform, false);
			line.text = search;
		}
	}
	
	public virtual  void  DoSteamAchievement ( string achievementName  ){
		Steamworks.SteamUserStats.SetAchievement(achievementName);
	}
	
	public virtual  Array  RecordTiles ( GameObject panel  ){
		Array indices = new Array();
		foreach (Transform t in panel.transform)
		{
			ClickyBox tile = (ClickyBox)t.GetComponent(typeof(ClickyBox));
			if (tile != null)
			{
				indices.Add(tile.myIndex);
			}
		}
		return indices;
	}
	
	public virtual  void  MakeTile ( GameObject panel ,   int index  ){
		ClickyBox tile = Instantiate(tilePrefab);
		tile.gameObject.name = "Clip" + index;
		tile.transform.SetParent(panel.transform, false);
		tile.myIndex = index;
		tile.masterDatabaseObject = this;
		((Text)tile.GetComponentInChildren(typeof(Text))).text = tile.gameObject.name;
	}
	
	/// <summary>
	/// Takes the panel's children out at once, so the panel can be refilled in the same frame.
	/// </summary>
	public virtual  void  ClearPanel ( GameObject panel  ){
		foreach (Transform t in panel.transform)
		{
			t.SetParent(null);
			Destroy(t.gameObject);
		}
	}
}
