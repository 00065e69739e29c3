/*
 * Drives the MainGame scene through Host commands (press, click, hover, leave, set, key, wait).
 * Results are read both from the text dump that Show returns and from the shared
 * GlobalObjectsBehaviour singleton. Every test starts with Play.Start and its fresh settings
 * folder, so the defaults apply: a 6 x 6 board, a first player named Player in pink, and a second
 * player named CPU that is not human. The Rules and Board properties reread the singleton on each
 * access instead of keeping a reference.
 */
using System.IO;
using CramGame_Domineering;
using GameBackend2D;
using UnityEngine;
using Xunit;

/// <summary>
/// The MainGame scene, played through the example's host.
/// </summary>
public class MainGameTests
{
	static GameRules Rules
	{
		get { return GlobalObjectsBehaviour.Singleton.GameRules; }
	}

	static GameBoard Board
	{
		get { return GlobalObjectsBehaviour.Singleton.GameBoard; }
	}

	[Fact]
	public void FirstStartCopiesTheDefaultsAndDrawsTheBoard()
	{
		// The folder is new and empty, so starting writes the settings file from the defaults.
		Host host = Play.Start();
		string screen = host.Show();

		Assert.True(File.Exists(Application.persistentDataPath + "/settings.dat"));
		// The board component holds a grid with 6 rows. Row(5) is the last of them and shows every
		// cell empty.
		Assert.Equal(6, GameObject.Find("BoardObject").GetComponent<BoardBehaviour>().Squares.GetLength(0));
		Assert.Equal(". . . . . .", host.Row(5));
		// Player 0 moves first, and the turn text is drawn in its colour.
		Assert.Contains("TurnText: \"Turn: Player\" PINK", screen);
		Player computer = GlobalObjectsBehaviour.Singleton.GameOptions.GetPlayer(1);
		Assert.Equal("CPU", computer.Name);
		Assert.Equal(Colours.PURPLE, computer.Colour);
		Assert.False(computer.IsHuman);
		// The ad service is initialised at start, which shows up in the host's log lines.
		Assert.Contains("log: Advertisement.Initialize(", screen);
	}

	[Fact]
	public void ChoosingADirectionMarksItAndASingleAllowedDirectionIsChosenForThePlayer()
	{
		// Pressing the vertical button marks it pressed and recolours the helper squares. The
		// select-move text stays on screen because both directions are still allowed.
		Host host = Play.Start().Run("press ButtonVerticalMoveSelection");
		string screen = host.Show();
		Assert.True(GameObject.Find("ButtonVerticalMoveSelection").GetComponent<CanvasHorizontalSelectionBehaviour>().pressed);
		Assert.Contains("SquareHelper: .\n", screen);
		Assert.Contains("SquareHelper3: PINK\n", screen);
		Assert.Contains("SelectMoveText:", screen);

		// Option 1 leaves the first player horizontal only. On return the horizontal button is
		// pressed for it, the vertical button is hidden, and the prompt disappears.
		host.Run("press ButtonMenu", "set P1MovesDropDown 1", "press ButtonBack");
		screen = host.Show();
		Assert.True(GameObject.Find("ButtonHorizontalMoveSelection").GetComponent<CanvasHorizontalSelectionBehaviour>().pressed);
		Assert.False(GameObject.Find("ButtonVerticalMoveSelection").GetComponent<CanvasHorizontalSelectionBehaviour>().pressed);
		Assert.DoesNotContain("ButtonVerticalMoveSelection", screen);
		Assert.DoesNotContain("SelectMoveText:", screen);
		Assert.Contains("SquareHelper1: PINK\n", screen);
	}

	[Fact]
	public void AClickPlacesADominoOnlyOnceADirectionIsChosenAndWhereItFits()
	{
		// A click before any direction is chosen places nothing. Instead the select-move text
		// flashes with a warning.
		Host host = Play.Start().Run("click 2 2");
		Assert.True(Board.IsWholeBoardEmpty());
		Assert.True(GameObject.Find("TextSelectMove").GetComponent<TextSelectMoveBehaviour>().Flash);
		Assert.Contains("Player has to select move first", host.Show());
		// After the wait the flashing ends and the prompt is back in the player's colour.
		host.Run("wait 600");
		Assert.Contains("TextSelectMove: \"Select Move\" PINK", host.Show());

		// A horizontal click on column 5 covers columns 4 and 5, with the clicked cell as the
		// right half.
		host.Run("press ButtonHorizontalMoveSelection", "click 2 5");
		Assert.Equal(1, Board.GetPieceAt(new Pos(2, 4)));
		Assert.Equal(1, Board.GetPieceAt(new Pos(2, 5)));
		Assert.Equal(". . . . PINK PINK", host.Row(2));
		// 36 cells, less 2 for the player and 2 for the computer's reply, leaves 32. The turn is
		// back with player 0.
		Assert.Equal(32, Board.CountEmptyCells());
		Assert.Equal(0, Rules.GetCurrentPlayer().Id);

		// A click on the now-filled cell is rejected with a message naming the direction, and the
		// count stays 32.
		host.Run("click 2 5");
		Assert.Equal(32, Board.CountEmptyCells());
		Assert.Contains("NotAllowedMoveText: \"Not a Horizontal move!\" PINK", host.Show());
		// The computer's first domino lands at random, so click a cell with a free cell below it.
		int row = 0, column = 0;
		// Scans from (0,0) for an empty cell that has an empty cell below it, moving along the row
		// and dropping down a row each time the column wraps to 0.
		while (!Board.IsEmpty(row, column) || !Board.IsEmpty(row + 1, column))
		{
			column = (column + 1) % Board.GetColumns();
			row += column == 0 ? 1 : 0;
		}
		host.Run("press ButtonVerticalMoveSelection", "click " + row + " " + column);
		Assert.DoesNotContain("NotAllowedMoveText", host.Show());
	}

	[Fact]
	public void HoverPreviewsTheDominoAndLeavingRestoresIt()
	{
		// Hovering with horizontal chosen paints the would-be domino on columns 4 and 5 of row 3;
		// leaving restores the empty row.
		Host host = Play.Start().Run("press ButtonHorizontalMoveSelection", "hover 3 5");
		Assert.Equal(". . . . PINK PINK", host.Row(3));
		host.Run("leave 3 5");
		Assert.Equal(". . . . . .", host.Row(3));

		// When started as Android, hovering draws no preview.
		host = Play.Start(true).Run("press ButtonHorizontalMoveSelection", "hover 3 5");
		Assert.Equal(". . . . . .", host.Row(3));
	}

	[Fact]
	public void TheComputerSearchesTheEndgameAndShowsItsMoveLate()
	{
		// The computer moves first on a 1 x 4 row, where only the middle domino wins.
		Host host = Play.Start().Run("press ButtonMenu", "set DropDownP1Diff 2", "set DropDownP2Diff 0",
			"set SliderRows 1", "set SliderColumns 4", "press ButtonBack");
		// The computer has already committed its move (last mover id 0), but the row still shows
		// empty. The move is drawn only after the wait.
		Assert.Equal(". . . .", host.Row(0));
		Assert.Equal(0, Rules.GetLastPlayerMoveId());
		host.Run("wait 600");
		Assert.Equal(". pink pink .", host.Row(0));
		// The middle domino leaves the second player no move, so the first player, named Player,
		// wins.
		Assert.Equal("Player", Rules.GetWinner().Name);
	}

	[Fact]
	public void TheLastToMoveWinsAndLaterClicksAreIgnored()
	{
		// On a 1 x 3 row with a human second player, the first domino on cells 0 and 1 leaves no
		// room. Player wins and the turn text is cleared.
		Host host = Play.Start().Run("press ButtonMenu", "set DropDownP2Diff 0", "set SliderRows 1",
			"set SliderColumns 3", "press ButtonBack", "press ButtonHorizontalMoveSelection", "click 0 0");
		Assert.Equal("Player", Rules.GetWinner().Name);
		Assert.Equal(string.Empty, Play.Text("TurnText").text);
		var seen = new System.Collections.Generic.HashSet<string>();
		// Twelve samples, one every 100 wait units, see both the empty and the full winner text,
		// so the text blinks.
		for (int i = 0; i < 12; i++)
		{
			host.Run("wait 100");
			seen.Add(Play.Text("WinnerText").text);
		}

		Assert.Equal(new[] { "", "Winner is Player" }, new System.Collections.Generic.SortedSet<string>(seen));
		// A click after the end is ignored without a message, and one empty cell remains.
		host.Run("press ButtonVerticalMoveSelection", "click 0 2");
		Assert.Equal(1, Board.CountEmptyCells());
		Assert.DoesNotContain("NotAllowedMoveText", host.Show());
	}

	[Fact]
	public void UndoTakesBackTheComputersMoveWithTheOneBefore()
	{
		// With no move made, the undo button is hidden and pressing it changes nothing.
		Host host = Play.Start().Run("press ButtonUndo");
		Assert.DoesNotContain("ButtonUndo", host.Show());
		// The player's move plus the computer's reply leave 32 cells. One undo takes back both,
		// emptying the board with player 0 to move.
		host.Run("press ButtonHorizontalMoveSelection", "click 0 0");
		Assert.Equal(32, Board.CountEmptyCells());
		Assert.Contains("ButtonUndo", host.Show());
		host.Run("press ButtonUndo");
		Assert.True(Board.IsWholeBoardEmpty());
		Assert.Equal(0, Rules.GetCurrentPlayer().Id);

		// Against a human second player, one undo removes only the last of two moves, leaving 34
		// empty cells and player 1 to move.
		host.Run("press ButtonMenu", "set DropDownP2Diff 0", "press ButtonBack", "press ButtonHorizontalMoveSelection",
			"click 0 0", "click 1 0", "press ButtonUndo");
		Assert.Equal(34, Board.CountEmptyCells());
		Assert.Equal(1, Rules.GetCurrentPlayer().Id);
	}

	[Fact]
	public void NewGameEmptiesTheBoardSwitchesTheFirstPlayerAndShowsAnAdEveryOtherTime()
	{
		Host host = Play.Start().Run("press ButtonHorizontalMoveSelection", "click 0 0");
		host.Show();
		// The new game makes player 1, the computer, move first. It moves at once, leaving 34
		// empty cells and last mover id 1.
		host.Run("press ButtonNewGame");
		string first = host.Show();
		Assert.Equal("MainGame", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(1, GlobalObjectsBehaviour.Singleton.GameOptions.PlayerToMoveFirst);
		Assert.Equal(34, Board.CountEmptyCells());
		Assert.Equal(1, Rules.GetLastPlayerMoveId());

		// The second new game gives player 0 the first move on an empty board, and only one of the
		// two new games shows an ad.
		host.Run("press ButtonNewGame");
		string second = host.Show();
		Assert.True(Board.IsWholeBoardEmpty());
		Assert.Equal(0, Rules.GetCurrentPlayer().Id);
		Assert.NotEqual(first.Contains("Advertisement.Show()"), second.Contains("Advertisement.Show()"));
	}

	[Fact]
	public void NavigationAndTheAndroidBackKey()
	{
		// On desktop, Escape in the menu does nothing and Exit ends the host.
		Host host = Play.Start().Run("press ButtonMenu", "key Escape");
		Assert.Contains("== Menu ==", host.Show());
		host.Run("press ButtonBack", "press ButtonHowToPlay");
		Assert.Contains("== HowToPlay ==", host.Show());
		host.Run("press ButtonBack", "press ButtonExit");
		Assert.True(host.Ended);

		// On Android, Escape goes back to MainGame from the menu or from how-to-play, and it ends
		// the host from MainGame.
		host = Play.Start(true).Run("press ButtonMenu", "key Escape");
		Assert.Contains("== MainGame ==", host.Show());
		Assert.False(host.Ended);
		host.Run("press ButtonHowToPlay", "key Escape");
		Assert.Contains("== MainGame ==", host.Show());
		Assert.False(host.Ended);
		host.Run("key Escape");
		Assert.True(host.Ended);
	}

	[Fact]
	public void TheMoveDropdownListsTheCurrentPlayersDirections()
	{
		Host host = Play.Start();
		// The dropdown lists the current player's allowed directions. Option 2 leaves the first
		// player vertical only.
		Assert.Contains("MoveSelectionDropdown: 0 (HORIZONTAL; options: HORIZONTAL, VERTICAL)", host.Show());
		host.Run("press ButtonMenu", "set P1MovesDropDown 2", "press ButtonBack");
		Assert.Contains("MoveSelectionDropdown: 0 (VERTICAL; options: VERTICAL)", host.Show());
	}
}
