/*
 * Exercises the Othello board in the desktop scene. It covers legal, taken and captureless clicks,
 * captures in several lines at once, skipped turns, game-end messages, the draw achievement and
 * reset. Board clears all 64 cell values and places pieces through SetBoardValue, reading the
 * string row by row so that character i is column i % 8, row i / 8. Tests then click a cell and
 * read values, scores, texts and the win panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OthelloTests : SceneTest
{
	OthelloController game;

	public OthelloTests()
	{
		Load("desktop");
		game = Get<OthelloController>("Othello");
	}

	/// <summary>Lays out the board: '.' empty, 'R' player 1, 'B' player 2, from cell 0.</summary>
	void Board(string cells)
	{
		// Cells past the end of the layout string stay empty.
		for (int i = 0; i < 64; i++)
		{
			game.buttonArray[i].value = 0;
		}
		for (int i = 0; i < cells.Length; i++)
		{
			if (cells[i] != '.')
			{
				game.SetBoardValue(i % 8, i / 8, cells[i] == 'R' ? 1 : 2);
			}
		}
	}

	Image Cell(int i)
	{
		return (Image)game.buttonArray[i].GetComponent(typeof(Image));
	}

	[Fact]
	public void LegalClickFlipsAndPassesTheTurn()
	{
		Assert.Equal(64, game.transform.childCount);
		// At the start, cell 20 is marked in red with the cross texture as a legal move for player
		// 1. Cell 19 shows the plain tile.
		Assert.Equal(new Color(1f, 0f, 0f, 1f), Cell(20).color);
		Assert.Same(game.cross, Cell(20).overrideSprite.texture);
		Assert.Same(game.tile, Cell(19).overrideSprite.texture);
		Act("Cell20 OthelloButtonClicked");
		Assert.Equal(1, game.buttonArray[28].value);
		Assert.Same(game.redSprite, Cell(28).overrideSprite.texture);
		Assert.Equal("VEZ DO JOGADOR 2!", game.myText.text);
		Assert.Equal("J1: 4", game.redText.text);
		Assert.Equal("J2: 1", game.blueText.text);
	}

	[Fact]
	public void TakenOrCapturelessCellKeepsTheTurn()
	{
		// Each of these clicks hits a taken cell or captures nothing, so player 1 keeps the turn
		// and the score stays at 2.
		Act("Cell27 OthelloButtonClicked", "Cell19 OthelloButtonClicked", "Cell0 OthelloButtonClicked");
		Assert.Equal(1, game.playerID);
		Assert.Equal(0, game.buttonArray[19].value);
		Assert.Equal("J1: 2", game.redText.text);
	}

	[Fact]
	public void CapturesEveryLineAtOnce()
	{
		// Clicking 19 captures leftward (18, 17 up to R16), rightward (20–22 up to R23), upward
		// (11 up to R3) and diagonally (10 up to R1, 12 up to R5). Red's count is 5 + 1 placed + 8
		// flipped = 14.
		Board(".R.R.R.." + "..BBB..." + "RBB.BBBR");
		Act("Cell19 OthelloButtonClicked");
		foreach (int captured in new int[] { 10, 11, 12, 17, 18, 20, 21, 22 })
		{
			Assert.Equal(1, game.buttonArray[captured].value);
		}
		Assert.Equal(14, game.redScore);
	}

	[Fact]
	public void PlayerWithNoMoveIsSkipped()
	{
		// Player 1 takes 1 by playing 2. Player 2's only piece at 62 can then flank nothing, so
		// that turn is skipped. Player 1 can still play 61 to capture 62, so the game goes on.
		Board("RB" + new string('.', 60) + "BR");
		Act("Cell2 OthelloButtonClicked");
		Assert.Equal(1, game.playerID);
		Assert.Equal("VEZ DO JOGADOR 1!", game.myText.text);
		Assert.False(game.winPanel.activeSelf);
	}

	[Theory]
	[InlineData(1, "O JOGADOR 1\nVENCEU!")]
	[InlineData(2, "O JOGADOR 2\nVENCEU!")]
	public void NoMovesForEitherEndsTheGame(int player, string result)
	{
		// After the click, only the mover's colour is left on the board. Neither side can move, so
		// the mover wins.
		Board(player == 1 ? "RB" : "BR");
		game.playerID = player;
		Act("Cell2 OthelloButtonClicked");
		Assert.True(game.winPanel.activeSelf);
		Assert.Equal(result, ((Text)game.winPanel.GetComponentInChildren(typeof(Text))).text);
		Assert.True(game.winSoundFX.isPlaying);
		Assert.DoesNotContain("Achievement_Game_Draw", Steamworks.SteamUserStats.unlocked);
	}

	[Fact]
	public void FullBoardDrawUnlocksTheAchievement()
	{
		// This leaves 30 red, 33 blue and cell 63 empty. Playing 63 flips only 62, which sits
		// between 61 and 63, giving a full board at 32 each.
		Board(new string('R', 27) + new string('B', 27) + "RRBBBBBRB.");
		Act("Cell63 OthelloButtonClicked");
		Assert.Equal("EMPATE!", ((Text)game.winPanel.GetComponentInChildren(typeof(Text))).text);
		Assert.Contains("Achievement_Game_Draw", Steamworks.SteamUserStats.unlocked);
		// The unlock list is static and shared, so it is cleared for later tests.
		Steamworks.SteamUserStats.unlocked.Clear();
	}

	[Fact]
	public void ResetGameBuildsAFreshBoard()
	{
		Act("Cell20 OthelloButtonClicked");
		game.winPanel.SetActive(true);
		// The short wait lets the reset rebuild the board. The cell value, scores and turn then
		// match a new game.
		Act("Othello ResetGame", "wait 0.1");
		Assert.False(game.winPanel.activeSelf);
		Assert.Equal(64, game.transform.childCount);
		Assert.Equal("J1: 2", game.redText.text);
		Assert.Equal("J2: 2", game.blueText.text);
		Assert.Equal(2, game.buttonArray[28].value);
		Assert.Equal(1, game.playerID);
		Assert.Equal("VEZ DO JOGADOR 1!", game.myText.text);
	}
}
