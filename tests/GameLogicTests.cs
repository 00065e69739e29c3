/*
 * Exercises the rules, options and search directly, without any scene. Each test builds fresh
 * objects: GameRules over a GameBoard with two seated players, Options or CramOptions, or a
 * CramMinMax given the same GameRules that the test holds. Tests commit plies, change turns
 * explicitly with ChangeTurn, and then check cells, turn, winner and undo. Parallel test runs are
 * switched off for the whole assembly, because the scene tests share the static singleton and the
 * static settings path that Play.Start sets.
 */
using CramGame_Domineering;
using GameBackend2D;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The rules, the options and the search, called as the scripts call them.
/// </summary>
public class GameLogicTests
{
	/// <summary>
	/// Builds rules over a fresh empty board of the given size. The board is not returned, so a
	/// test that must read cells uses the GameBoard overload.
	/// </summary>
	static GameRules NewRules(int rows, int columns)
	{
		return NewRules(new GameBoard(rows, columns));
	}

	/// <summary>
	/// Seats players with ids 0 and 1 in slots 0 and 1, over the board the caller passed in, so the
	/// caller can read cells back from that same board.
	/// </summary>
	static GameRules NewRules(GameBoard board)
	{
		GameRules rules = new GameRules(board);
		rules.SetPlayer(0, new Player(0, "A", Colours.RED, true));
		rules.SetPlayer(1, new Player(1, "B", Colours.BLUE, false));
		return rules;
	}

	/// <summary>
	/// Wraps a start cell and a direction into a Move and then a Ply. The commit test shows that
	/// the start cell is the top or left half: vertical from (1,1) also fills (2,1).
	/// </summary>
	static Ply PlyAt(int row, int column, MoveType type)
	{
		return new Ply(new Move(new Pos(row, column), type));
	}

	[Fact]
	public void ValidPliesFollowTheCurrentPlayersAllowedDirections()
	{
		GameRules rules = NewRules(2, 2);
		// An empty 2 x 2 board fits four dominoes: two horizontal (one per row) and two vertical
		// (one per column).
		Assert.Equal(4, rules.GetValidPlies().Count);

		// Turning vertical off for player 0 leaves only the two horizontal placements.
		rules.SetPlayerMoveType(GameRules.VERTICAL, 0, false);
		var plies = rules.GetValidPlies();
		Assert.Equal(2, plies.Count);
		Assert.All(plies, p => Assert.Equal(MoveType.HORIZONTAL, p.Move.GetMovingPiece()));

		// Player 1 still has both directions, so after ChangeTurn all four plies return. The list
		// depends on whose turn it is.
		rules.ChangeTurn();
		Assert.Equal(4, rules.GetValidPlies().Count);
		// Only slots 0 and 1 are seated, so player index 2 is refused with false.
		Assert.False(rules.SetPlayerMoveType(GameRules.VERTICAL, 2, false));
	}

	[Fact]
	public void CommitMarksBothCellsAndUndoRestoresBoardAndTurn()
	{
		GameBoard board = new GameBoard(3, 3);
		GameRules rules = NewRules(board);
		// CommitPly does not advance the turn on its own. The test calls ChangeTurn so that the
		// next commit belongs to player 1.
		rules.CommitPly(PlyAt(1, 1, MoveType.VERTICAL));
		rules.ChangeTurn();
		// Cells store player id plus one: player 0's domino reads 1 and player 1's reads 2. On 9
		// cells, one domino leaves 7 empty.
		Assert.Equal(1, board.GetPieceAt(new Pos(1, 1)));
		Assert.Equal(1, board.GetPieceAt(new Pos(2, 1)));
		Assert.Equal(7, board.CountEmptyCells());
		// The last mover id is 0 after player 0's move. It becomes -1 once both moves are undone.
		Assert.Equal(0, rules.GetLastPlayerMoveId());

		rules.CommitPly(PlyAt(0, 0, MoveType.HORIZONTAL));
		Assert.Equal(2, board.GetPieceAt(new Pos(0, 1)));

		// Each undo reverses one commit and also restores the turn, so after two undos player 0 is
		// to move.
		rules.UndoLastMove();
		rules.UndoLastMove();
		Assert.True(board.IsWholeBoardEmpty());
		Assert.Equal(0, rules.GetCurrentPlayer().Id);
		Assert.Equal(-1, rules.GetLastPlayerMoveId());
		// Row 3 lies outside a 3-row board, so SetPieceAt refuses it.
		Assert.False(board.SetPieceAt(new Pos(3, 0), 1));
	}

	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, 0)]
	public void TheLastMoverWinsInNormalPlayAndLosesInMisere(bool missere, int winnerId)
	{
		// On a 1 x 4 row, player 0 takes cells 0 and 1, player 1 then takes cells 2 and 3, and no
		// move is left.
		GameRules rules = NewRules(1, 4);
		rules.IsMissere = missere;
		rules.CommitPly(PlyAt(0, 0, MoveType.HORIZONTAL));
		Assert.False(rules.IsGameOver());
		// Until the game ends, GetWinner returns the NONE_PLAYER placeholder, which is compared by
		// id.
		Assert.Equal(TwoPlayerGameRules<Ply, Move, GameBoard>.NONE_PLAYER.Id, rules.GetWinner().Id);
		rules.ChangeTurn();

		rules.CommitPly(PlyAt(0, 2, MoveType.HORIZONTAL));
		// Player 1 made the last move. Normal play gives it the win (id 1); in misere the last
		// mover loses, so player 0 wins. The current player stays 1 because ChangeTurn was not
		// called after this commit.
		Assert.True(rules.IsGameOver());
		Assert.Equal(winnerId, rules.GetWinner().Id);
		Assert.Equal(1, rules.GetCurrentPlayer().Id);
		Assert.False(rules.IsDraw());

		// Undoing the final move clears the winner again, so the winner follows the board after
		// undo.
		rules.UndoLastMove();
		Assert.Equal(TwoPlayerGameRules<Ply, Move, GameBoard>.NONE_PLAYER.Id, rules.GetWinner().Id);
	}

	[Fact]
	public void FirstMoverRotatesOnlyWhileSwitchingIsOn()
	{
		Options options = new Options();
		options.AddPlayer(new Player(0, "A", Colours.RED, true));
		options.AddPlayer(new Player(1, "B", Colours.BLUE, true));
		options.DoSwitchPlayerWhoMovesFirst = true;
		// With switching on, the call returns true and moves the first player from 0 to 1. A
		// second call wraps back to 0.
		Assert.True(options.SwitchPlayerThatMovesFirst());
		Assert.Equal(1, options.PlayerToMoveFirst);
		options.SwitchPlayerThatMovesFirst();
		Assert.Equal(0, options.PlayerToMoveFirst);

		// With switching off, the getter reads 0 whatever value was stored, 1 or 2, and a switch
		// returns false.
		options.PlayerToMoveFirst = 1;
		options.DoSwitchPlayerWhoMovesFirst = false;
		Assert.Equal(0, options.PlayerToMoveFirst);
		Assert.False(options.SwitchPlayerThatMovesFirst());
		options.PlayerToMoveFirst = 2;
		Assert.Equal(0, options.PlayerToMoveFirst);
	}

	[Fact]
	public void SetPlayerAppendsAtTheCountAndRefusesBeyondIt()
	{
		Options options = new Options();
		// SetPlayer returns the slot on success. Slot 0 equals the count of an empty list, so the
		// player is appended.
		Assert.Equal(0, options.SetPlayer(new Player(0, "A", null, true), 0));
		// Slot 2 is past the count of one, so the call returns -1 and the list does not grow.
		Assert.Equal(-1, options.SetPlayer(new Player(2, "C", null, true), 2));
		// Setting an occupied slot replaces the player there. The list still holds one entry, so
		// reading slot 1 throws.
		Assert.Equal(0, options.SetPlayer(new Player(0, "Z", null, true), 0));
		Assert.Equal("Z", options.GetPlayer(0).Name);
		Assert.Throws<System.ArgumentOutOfRangeException>(() => options.GetPlayer(1));
		Assert.Equal(-1, options.setPlayerColour(new byte[] { 1, 2 }, 0));
	}

	[Fact]
	public void DifficultyIsKeptPerComputerPlayer()
	{
		CramOptions options = new CramOptions();
		options.AddPlayer(new Player(0, "A", null, true));
		options.AddPlayer(new Player(1, "B", null, true));
		// A second difficulty set for the same computer player overwrites the first, and it
		// touches only that player.
		options.setHumanAI(false, 1, MinMax<Ply, GameRules>.HARD);
		options.setHumanAI(false, 1, MinMax<Ply, GameRules>.VERY_HARD);
		Assert.Equal(MinMax<Ply, GameRules>.VERY_HARD, options.getAiDif(1));
		// -1 means that no difficulty is stored, as for player 0 here.
		Assert.Equal(-1, options.getAiDif(0));
		// Making player 1 human drops its stored difficulty, so the getter returns -1 again.
		options.setHumanAI(true, 1, 0);
		Assert.Equal(-1, options.getAiDif(1));

		// Restricting player 0 to vertical disallows horizontal for player 0 only.
		options.SetPlayerAvailableMoves(CramOptions.VERTICAL, 0);
		Assert.False(options.IsMoveAllowed(CramOptions.HORIZONTAL, 0));
		Assert.True(options.IsMoveAllowed(CramOptions.HORIZONTAL, 1));
		// 3 is not one of the direction values, so the call returns -1.
		Assert.Equal(-1, options.SetPlayerAvailableMoves(3, 0));
	}

	[Fact]
	public void DifficultyNamesConvertBothWays()
	{
		CramMinMax minMax = new CramMinMax();
		// Names map to the MinMax constants. An unknown name gives -1 and an unknown number gives
		// the empty string.
		Assert.Equal(MinMax<Ply, GameRules>.HARD, minMax.ConvertDifToInt("HARD"));
		Assert.Equal(-1, minMax.ConvertDifToInt("IMPOSSIBLE"));
		Assert.Equal("VERY_HARD", minMax.ConvertDifToString(MinMax<Ply, GameRules>.VERY_HARD));
		Assert.Equal(string.Empty, minMax.ConvertDifToString(7));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SearchFindsTheOnlyWinningPly(bool alphaBeta)
	{
		// On a 1 x 4 row only the middle domino leaves the other player without a move.
		GameRules rules = NewRules(1, 4);
		// The searcher works on the very rules object the test holds, which it receives through
		// SetBoard.
		CramMinMax minMax = new CramMinMax();
		minMax.SetBoard(rules);
		// Five runs check that the choice is the same on each call, with and without alpha-beta.
		for (int i = 0; i < 5; i++)
		{
			Ply ply = alphaBeta ? minMax.GetBestPlyAlphaBeta(MinMax<Ply, GameRules>.NORMAL)
				: minMax.GetBestPly(MinMax<Ply, GameRules>.NORMAL);
			Assert.Equal(new Pos(0, 1), ply.Move.GetStartPos());
		}

		// Three valid plies remain on the empty 1 x 4 row, so the searches left the shared rules
		// as they found them.
		Assert.Equal(3, rules.GetValidPlies().Count);
	}

	[Fact]
	public void SearchInMisereAvoidsTakingTheLastMove()
	{
		// In misere the middle domino would leave player 1 with no move, making player 0 the last
		// mover and so the loser. An end domino instead leaves player 1 to take the last move and
		// lose.
		GameRules rules = NewRules(1, 4);
		rules.IsMissere = true;
		CramMinMax minMax = new CramMinMax();
		minMax.SetBoard(rules);
		Ply ply = minMax.GetBestPlyAlphaBeta(MinMax<Ply, GameRules>.VERY_HARD);
		Assert.NotEqual(new Pos(0, 1), ply.Move.GetStartPos());
	}
}
