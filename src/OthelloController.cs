/*
 * Runs a two-player Othello game on an 8 by 8 grid of UI buttons, whose value fields hold the
 * board: 0 empty, 1 player 1 (red), 2 player 2 (blue). CreateNewBoard builds the grid and the
 * starting discs. Each PlayMove validates and applies a move through IsValid, swaps playerID,
 * recounts scores and redraws legal-move markers through CanPlayerMove, passing the turn when a
 * player is blocked. ResetGame destroys and rebuilds the board.
 */
using UnityEngine.UI;
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
[Serializable]
public class OthelloController : MonoBehaviour
{
	public Button buttonPrefab;
	/// <summary>
	/// Needs 64 slots before CreateNewBoard runs, indexed row-major as x + y * 8, so cell (3, 2) is
	/// slot 19.
	/// </summary>
	public OthelloButton[] buttonArray;
	public int playerID = 1;
	public Text myText;
	public int redScore = 2;
	public int blueScore = 2;
	public Text redText;
	public Text blueText;
	public GameObject winPanel;
	public Texture2D redSprite;
	public Texture2D blueSprite;
	public Texture2D tile;
	public Texture2D cross;
	public AudioSource winSoundFX;
	public NewUIDatabase myDB;
	public virtual void Start()
	{
		StartCoroutine(CreateNewBoard());
	}
	public virtual void Update()
	{
	}
	public virtual int BoardValue(int x, int y)
	{
		return buttonArray[x + y * 8].value;
	}
	/// <summary>
	/// Any value other than 1 shows blueSprite; the white tint clears a legal-move colour left by
	/// CanPlayerMove.
	/// </summary>
	public virtual void SetBoardValue(int x, int y, int val)
	{
		buttonArray[x + y * 8].value = val;
		if (val == 1)
		{
			((Image)buttonArray[x + y * 8].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(redSprite, new Rect(0f, 0f, 32f, 32f), new Vector2(0.5f, 0.5f), 1f);
		}
		else
		{
			((Image)buttonArray[x + y * 8].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(blueSprite, new Rect(0f, 0f, 32f, 32f), new Vector2(0.5f, 0.5f), 1f);
		}
		((Image)buttonArray[x + y * 8].GetComponent(typeof(Image))).color = new Color(1f, 1f, 1f, 1f);
	}
	/// <summary>
	/// An illegal click leaves the board and playerID unchanged but still runs the recount and move
	/// check; id 19 gives x = 3, y = 2.
	/// </summary>
	public virtual IEnumerator PlayMove(int id, OthelloButton but)
	{
		int x = id % 8;
		int y = id / 8;
		// With change_ok true, IsValid has already flipped the captured discs, so only the placed
		// cell is set here.
		if (IsValid(x, y, playerID, true))
		{
			SetBoardValue(x, y, playerID);
			if (playerID == 1)
			{
				playerID = 2;
			}
			else
			{
				playerID = 1;
			}
		}
		CountScores();
		yield return null;
		// If the player now to move has no legal cell the turn passes back, and if the other
		// player is also blocked the game ends.
		if (!CanPlayerMove())
		{
			print("MOVIMENTO INVÁLIDO!");
			if (playerID == 1)
			{
				playerID = 2;
			}
			else
			{
				playerID = 1;
			}
			if (!CanPlayerMove())
			{
				EndOfGame();
			}
		}
		if (playerID == 2)
		{
			myText.text = "VEZ DO JOGADOR 2!";
			myText.color = Color.blue;
		}
		else
		{
			myText.text = "VEZ DO JOGADOR 1!";
			myText.color = Color.red;
		}
	}
	/// <summary>
	/// Only empty cells are repainted: a cross in the current player's colour where a move is
	/// legal, the plain tile elsewhere. change_ok is false, so the board itself is not altered.
	/// </summary>
	public virtual bool CanPlayerMove()
	{
		bool canMove = false;
		for (int i = 0; i < 64; i++)
		{
			if (buttonArray[i].value == 0)
			{
				if (IsValid(i % 8, i / 8, playerID, false))
				{
					if (playerID == 1)
					{
						((Image)buttonArray[i].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(cross, new Rect(0f, 0f, 32f, 32f), new Vector2(0.5f, 0.5f), 1f);
						((Image)buttonArray[i].GetComponent(typeof(Image))).color = new Color(1f, 0f, 0f, 1f);
					}
					else
					{
						((Image)buttonArray[i].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(cross, new Rect(0f, 0f, 32f, 32f), new Vector2(0.5f, 0.5f), 1f);
						((Image)buttonArray[i].GetComponent(typeof(Image))).color = new Color(118f / 255f, 0f, 1f, 1f);
					}
					canMove = true;
				}
				else
				{
					((Image)buttonArray[i].GetComponent(typeof(Image))).overrideSprite = Sprite.Create(tile, new Rect(0f, 0f, 32f, 32f), new Vector2(0.5f, 0.5f), 1f);
					((Image)buttonArray[i].GetComponent(typeof(Image))).color = new Color(1f, 1f, 1f, 1f);
				}
			}
		}
		return canMove;
	}
	/// <summary>
	/// Runs synchronously up to its yield, so the buttons and starting discs exist as soon as
	/// StartCoroutine returns.
	/// </summary>
	public virtual IEnumerator CreateNewBoard()
	{
		for (int i = 0; i < 64; i++)
		{
			Button but = Instantiate(buttonPrefab);
			but.transform.SetParent(transform);
			RectTransform butRect = (RectTransform)but.GetComponent(typeof(RectTransform));
			// Cells are 32 units apart with rows going down: i = 10 lands at (64, -32).
			butRect.anchoredPosition = new Vector2((i % 8) * 32f, -(i / 8) * 32);
			OthelloButton butOB = (OthelloButton)but.gameObject.GetComponent(typeof(OthelloButton));
			butOB.myID = i;
			buttonArray[i] = butOB;
		}
		SetBoardValue(3, 3, 1);
		SetBoardValue(4, 3, 2);
		SetBoardValue(3, 4, 2);
		SetBoardValue(4, 4, 1);
		yield return null;
		CanPlayerMove();
		redScore = 2;
		blueScore = 2;
		UpdateScoreGUI();
	}
	/// <summary>
	/// Recounts both colours from the whole board, ending the game when they sum to 64.
	/// </summary>
	public virtual void CountScores()
	{
		int redCount = 0;
		int blueCount = 0;
		for (int i = 0; i < 64; i++)
		{
			if (buttonArray[i].value == 1)
			{
				redCount++;
				continue;
			}
			if (buttonArray[i].value == 2)
			{
				blueCount++;
				continue;
			}
		}
		redScore = redCount;
		blueScore = blueCount;
		UpdateScoreGUI();
		if (redScore + blueScore == 64)
		{
			EndOfGame();
		}
	}
	/// <summary>
	/// A tie also reports the draw achievement through myDB.
	/// </summary>
	public virtual void EndOfGame()
	{
		// A full board has already ended the game in CountScores.
		if (winPanel.activeSelf)
		{
			return;
		}
		winPanel.SetActive(true);
		winSoundFX.Play();
		if (redScore > blueScore)
		{
			((Text)winPanel.GetComponentInChildren(typeof(Text))).text = "O JOGADOR 1\nVENCEU!";
			((Text)winPanel.GetComponentInChildren(typeof(Text))).color = new Color(1f, 0f, 0f, 1f);
		}
		else if (redScore < blueScore)
		{
			((Text)winPanel.GetComponentInChildren(typeof(Text))).text = "O JOGADOR 2\nVENCEU!";
			((Text)winPanel.GetComponentInChildren(typeof(Text))).color = new Color(0f, 0f, 1f, 1f);
		}
		else
		{
			((Text)winPanel.GetComponentInChildren(typeof(Text))).text = "EMPATE!";
			((Text)winPanel.GetComponentInChildren(typeof(Text))).color = new Color(0.5f, 0f, 0.5f, 1f);
			myDB.DoSteamAchievement("Achievement_Game_Draw");
		}
	}
	public virtual void ResetGame()
	{
		winPanel.SetActive(false);
		playerID = 1;
		myText.text = "VEZ DO JOGADOR 1!";
		myText.color = Color.red;
		StartCoroutine(DeleteGame());
	}
	/// <summary>
	/// Destroy is deferred to the end of the frame, so the yield lets the old buttons disappear
	/// before new ones are made.
	/// </summary>
	public virtual IEnumerator DeleteGame()
	{
		for (int i = 0; i < 64; i++)
		{
			Destroy(buttonArray[i].gameObject);
		}
		yield return null;
		StartCoroutine(CreateNewBoard());
		// The four starting discs are already placed here, so this gives 2 and 2.
		CountScores();
	}
	public virtual void UpdateScoreGUI()
	{
		redText.text = "J1: " + redScore;
		blueText.text = "J2: " + blueScore;
	}
	/// <summary>
	/// True if placing colour at (x, y) closes at least one line of opposing discs; an occupied
	/// cell is never valid, and with change_ok each closed line is flipped as it is found.
	/// </summary>
	public virtual bool IsValid(int x, int y, int colour, bool change_ok)
	{
		int x1 = (x <= 0) ? 0 : (x - 1);
		int y1 = (y <= 0) ? 0 : (y - 1);
		int x2 = (x >= 7) ? 7 : (x + 1);
		int y2 = (y >= 7) ? 7 : (y + 1);
		bool valid = false;
		if (BoardValue(x, y) != 0)
		{
			return false;
		}
		for (int i = x1; i <= x2; i++)
		{
			for (int j = y1; j <= y2; j++)
			{
				if (i == x && j == y)
				{
					continue;
				}
				int neighbour = BoardValue(i, j);
				if (neighbour == 0 || neighbour == colour)
				{
					continue;
				}
				// Step direction toward an opposing neighbour, each component -1, 0 or 1; the walk
				// stops off the board, at an empty cell or at an own disc.
				int xdir = i - x;
				int ydir = j - y;
				int multiplier = 1;
				while (true)
				{
					int xValue = x + multiplier * xdir;
					int yValue = y + multiplier * ydir;
					if (xValue < 0 || yValue < 0 || xValue > 7 || yValue > 7)
					{
						break;
					}
					if (BoardValue(xValue, yValue) == 0)
					{
						break;
					}
					// Reaching an own disc closes the line; the cells between, steps 1 to
					// multiplier - 1, are the captured ones.
					if (BoardValue(xValue, yValue) == colour)
					{
						// Example: player 1 at (5, 3) on the starting board passes (4, 3) = 2,
						// reaches (3, 3) = 1 at multiplier 2 and flips only (4, 3).
						valid = true;
						int step = 0;
						if (change_ok)
						{
							step = 1;
							while (step < multiplier)
							{
								int xV = x + step * xdir;
								int yV = y + step * ydir;
								SetBoardValue(xV, yV, colour);
								step++;
							}
						}
						break;
					}
					multiplier++;
				}
			}
		}
		return valid;
	}
}
