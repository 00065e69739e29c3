/*
 * Drives the Menu scene through the host. It checks that each control writes through to the shared
 * CramOptions, GameBoard and GameRules, and that MainGame shows the change after Back. The Options
 * property rereads the singleton's options on each access. Each test starts from a fresh settings
 * folder, except that the last test also builds a second Host without Play.Start, so that it reads
 * what the first host saved.
 */
using CramGame_Domineering;
using GameBackend2D;
using Xunit;

/// <summary>
/// The Menu scene and the saved settings, played through the example's host.
/// </summary>
public class MenuTests
{
	static CramOptions Options
	{
		get { return GlobalObjectsBehaviour.Singleton.GameOptions; }
	}

	[Fact]
	public void TheMenuOpensOnTheCurrentOptions()
	{
		// The controls open on the defaults: 6 x 6, second player named CPU, first colour option
		// 6, second difficulty option 2, both directions, normal play, and switching on.
		Host host = Play.Start().Run("press ButtonMenu");
		string screen = host.Show();
		Assert.Contains("SliderRows: 6\n", screen);
		Assert.Contains("TextColumns: \"6\"", screen);
		Assert.Contains("InputP2Name: \"CPU\"", screen);
		Assert.Contains("DropdownP1Colour: 6 (PINK;", screen);
		Assert.Contains("DropDownP2Diff: 2 (COMPUTER NORMAL;", screen);
		Assert.Contains("P1MovesDropDown: 0 (BOTH;", screen);
		Assert.Contains("MissereDropDown: 0 (NORMAL PLAY;", screen);
		Assert.Contains("SwitchFirstPlayerDropDown: 1 (SWITCH FIRST PLAYER;", screen);
		Assert.False(Options.IsMissere);
	}

	[Fact]
	public void TheSlidersStartANewGameAtTheNewSize()
	{
		// Moving a slider resizes and empties the board while still in the menu, before Back; the
		// rows value is also stored in Options.
		Host host = Play.Start().Run("press ButtonHorizontalMoveSelection", "click 0 0", "press ButtonMenu",
			"set SliderRows 4", "set SliderColumns 5");
		Assert.Contains("TextRows: \"4\"", host.Show());
		Assert.Equal(5, GlobalObjectsBehaviour.Singleton.GameBoard.GetColumns());
		Assert.True(GlobalObjectsBehaviour.Singleton.GameBoard.IsWholeBoardEmpty());
		host.Run("press ButtonBack");
		Assert.Equal(". . . . .", host.Row(3));
		Assert.Equal(4, Options.Rows);
	}

	[Fact]
	public void PlayerNamesFollowTheInputFields()
	{
		Host host = Play.Start().Run("press ButtonMenu", "set InputP1Name Ann Lee", "press ButtonBack");
		Assert.Contains("TurnText: \"Turn: Ann Lee\" PINK", host.Show());
	}

	[Fact]
	public void PlayerColoursFollowTheDropdowns()
	{
		// Colour option 2 is green. Player 0's domino and its colour read green after the computer
		// has replied.
		Host host = Play.Start().Run("press ButtonMenu", "set DropdownP1Colour 2", "press ButtonBack",
			"press ButtonVerticalMoveSelection", "click 1 0");
		Assert.Equal("GREEN . . . . .", host.Row(1));
		Assert.Equal(Colours.GREEN, GlobalObjectsBehaviour.Singleton.GameRules.GetCurrentPlayer().Colour);
	}

	[Fact]
	public void EachPlayerIsAPersonOrTheComputerAtADifficulty()
	{
		// Difficulty option 4 makes the first player a computer at VERY_HARD.
		Host host = Play.Start().Run("press ButtonMenu", "set DropDownP1Diff 4");
		Assert.False(Options.GetPlayer(0).IsHuman);
		Assert.Equal(MinMax<Ply, GameRules>.VERY_HARD, Options.getAiDif(0));

		// Option 0 makes a player human. With both players human, one move leaves 34 empty cells
		// and the turn passes to CPU.
		host.Run("set DropDownP1Diff 0", "set DropDownP2Diff 0", "press ButtonBack",
			"press ButtonHorizontalMoveSelection", "click 0 0", "wait 100");
		Assert.Equal(34, GlobalObjectsBehaviour.Singleton.GameBoard.CountEmptyCells());
		Assert.Contains("Turn: CPU", host.Show());
	}

	[Fact]
	public void AllowedMovesAndThePresets()
	{
		// The Domineering preset restricts player 0 to vertical and player 1 to horizontal.
		Host host = Play.Start().Run("press ButtonMenu", "press DomineeringPreset");
		Assert.Equal(CramOptions.VERTICAL, Options.GetPlayerAvailableMoves(0));
		Assert.Equal(CramOptions.HORIZONTAL, Options.GetPlayerAvailableMoves(1));
		Assert.False(Options.IsMoveAllowed(CramOptions.HORIZONTAL, 0));

		// Vertical is the only allowed direction, so a click places a vertical domino without any
		// choice being made, and player 0's valid plies are all vertical.
		host.Run("press ButtonBack", "click 0 0");
		Assert.Equal("PINK . . . . .", host.Row(1));
		Assert.NotEmpty(GlobalObjectsBehaviour.Singleton.GameRules.GetValidPlies());
		Assert.All(GlobalObjectsBehaviour.Singleton.GameRules.GetValidPlies(),
			p => Assert.Equal(MoveType.VERTICAL, p.Move.GetMovingPiece()));

		// The Cram preset allows both directions again for both players.
		host.Run("press ButtonMenu", "press CramPreset");
		Assert.True(Options.IsMoveAllowed(CramOptions.HORIZONTAL, 0));
		Assert.True(Options.IsMoveAllowed(CramOptions.VERTICAL, 1));
	}

	[Fact]
	public void MisereAndSwitchingTheFirstPlayer()
	{
		// With misere on and switching off, player 0 still moves first after New Game.
		Host host = Play.Start().Run("press ButtonMenu", "set MissereDropDown 1", "set SwitchFirstPlayerDropDown 0",
			"press ButtonBack", "press ButtonNewGame");
		Assert.True(GlobalObjectsBehaviour.Singleton.GameRules.IsMissere);
		Assert.Equal(0, Options.PlayerToMoveFirst);
		Assert.True(GlobalObjectsBehaviour.Singleton.GameBoard.IsWholeBoardEmpty());

		// On a 1 x 3 row the first domino ends the game. In misere the last mover loses, so CPU
		// wins.
		host.Run("press ButtonMenu", "set DropDownP2Diff 0", "set SliderRows 1", "set SliderColumns 3",
			"press ButtonBack", "press ButtonHorizontalMoveSelection", "click 0 0");
		Assert.Equal("CPU", GlobalObjectsBehaviour.Singleton.GameRules.GetWinner().Name);
	}

	[Fact]
	public void ThePrivacyPolicyButtonOpensItsAddress()
	{
		// The button's open request shows up in the host log.
		Host host = Play.Start().Run("press ButtonMenu", "press ButtonPrivacyPolicy");
		Assert.Contains("log: OpenURL: https://unity3d.com/legal/privacy-policy", host.Show());
	}

	[Fact]
	public void SettingsAreSavedOnASceneChangeAndLoadedAtTheNextStart()
	{
		// Leaving the menu saves the settings, here with the new name and a 4-column board.
		Host host = Play.Start().Run("press ButtonMenu", "press ButtonBack", "press ButtonMenu", "set InputP2Name Bob",
			"set SliderColumns 4", "press ButtonBack");
		Assert.DoesNotContain("Exception", host.Show());
		// Constructing a Host directly keeps the folder that Play.Start set, so it loads the saved
		// name and a 4-column board.
		host = new Host(false);
		Assert.Equal("Bob", Options.GetPlayer(1).Name);
		Assert.Equal(". . . .", host.Row(0));
	}
}
