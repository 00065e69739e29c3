/*
 * Implements two-player rules for placing dominoes on a GameBoard, where each player may be
 * limited to horizontal or vertical placements. A committed ply marks both of the domino's cells
 * with the mover's index plus one. It also pushes two snapshots: the base class's game state and a
 * record of the previous last mover, which UndoLastMove pops together to restore the board, turn
 * and winner. Plies are generated for the current player only, so callers change turn between
 * plies. IsGameOver checks whether the next player can still move and sets the winner under normal
 * or misère play.
 */
using System.Collections.Generic;
using GameBackend2D;
using UnityEngine;

namespace CramGame_Domineering
{
    /// <summary>
    /// Holds the undo state the base snapshot lacks: who had moved last before a ply was committed.
    /// </summary>
    public struct AuxilaryGameState
    {
        public int LastPlayerMovedId {get; set;}

        public AuxilaryGameState(int lpmid) {
            LastPlayerMovedId = lpmid;
        }
    }
    public class GameRules : TwoPlayerGameRules<Ply,Move,GameBoard>
    {
        public const int EMPTY_CELL = 0;

        /// <summary>
        /// These are orientation indices into _playerMoveType, not the CramOptions codes.
        /// </summary>
        public const int HORIZONTAL = 0;
        public const int VERTICAL = 1;

        public bool IsMissere { get; set; }

        /// <summary>
        /// Indexed as [player, orientation]. All four entries start true, so both players may play
        /// either way until restricted.
        /// </summary>
        private bool[,] _playerMoveType;

        public GameRules() : this(null) { }

        private int _lastPlayerMovedId = -1;
        private Stack<AuxilaryGameState> _auxilaryGameState = new Stack<AuxilaryGameState>(100);

        public GameRules(GameBoard board) : base(board)
        {
            _playerMoveType = new bool[2, 2];
            _playerMoveType[0, 0] = true;
            _playerMoveType[0, 1] = true;
            _playerMoveType[1, 0] = true;
            _playerMoveType[1, 1] = true;
        }

        public bool SetPlayerMoveType(int moveType, int playerIndex, bool allowed)
        {
            // An out-of-range player or orientation returns false and changes nothing.
            if (playerIndex < 0 || playerIndex >= 2)
                return false;
            if (moveType != HORIZONTAL && moveType != VERTICAL)
            {
                return false;
            }
            _playerMoveType[playerIndex, moveType] = allowed;
            return true;
        }

        /// <summary>
        /// Return the horizontal and vertical plies each player is allowed to play
        /// </summary>
        /// <returns>A list of all possible plies</returns>
        public override List<Ply> GetValidPlies()
        {
            List<Ply> plies = new List<Ply>();
            for (int row = 0; row < _board.GetRows(); row++)
            {
                for (int col = 0; col < _board.GetColumns(); col++)
                {
                    // Each domino is listed once, from its top or left cell: the cell below is
                    // checked for vertical and the cell to the right for horizontal. On an empty
                    // 2x2 board with both orientations allowed, this gives four plies.
                    Pos pos1 = new Pos(row, col);
                    Pos pos2Hori = new Pos(row, col + 1);
                    Pos pos2Vert = new Pos(row + 1, col);

                    if (_board.GetPieceAt(pos1) == EMPTY_CELL)
                    {
                        if (isAllowedVertical() && _board.IsWithinBounds(pos2Vert))
                        { // vertical
                            if (_board.GetPieceAt(pos2Vert) == EMPTY_CELL)
                            {
                                Move move = new Move(pos1, MoveType.VERTICAL);
                                Ply ply = new Ply(move);
                                plies.Add(ply);
                            }
                        }

                        if (isAllowedHorizontal() && _board.IsWithinBounds(pos2Hori))
                        { // horizontal
                            if (_board.GetPieceAt(pos2Hori) == EMPTY_CELL)
                            {
                                Move move2 = new Move(pos1, MoveType.HORIZONTAL);
                                Ply ply2 = new Ply(move2);
                                plies.Add(ply2);
                            }
                        }
                    }
                }
            }
            return plies;
        }

        /// <summary>
        /// Reads the current player's flags, so the result follows ChangeTurn.
        /// </summary>
        private bool isAllowedVertical()
        {
            return _playerMoveType[_currentPlayerId, VERTICAL];
        }

        private bool isAllowedHorizontal()
        {
            return _playerMoveType[_currentPlayerId, HORIZONTAL];
        }

        /// <summary>
        /// Applies the move to the board
        /// </summary>
        /// <param name="move">The move to apply</param>
        public override void CommitMove(Move move)
        {
            base.CommitMove(move);
            // Writing _currentPlayerId + 1 keeps 0 free for EMPTY_CELL: player 0 marks 1 and
            // player 1 marks 2.
            applyMove(move.GetEndPos(), move.GetMovingPiece(), _currentPlayerId + 1);
            // The previous last mover is pushed here, before CommitPly overwrites it, so each aux
            // entry pairs with the base snapshot just pushed by base.CommitMove.
            _auxilaryGameState.Push(new AuxilaryGameState(_lastPlayerMovedId));
        }

        public int GetLastPlayerMoveId()
        {
            return _lastPlayerMovedId;
        }
        public Player GetLastPlayerMoved()
        {
            return _players[_lastPlayerMovedId];
        }

        /// <summary>
        /// Applies the move to the board
        /// </summary>
        /// <param name="move">The move to apply</param>
        public override void CommitPly(Ply ply)
        {
            CommitMove(ply.Move);
            _lastPlayerMovedId = _currentPlayerId; // set the last played id AFTER the move is committed
        }

        public int ApproximateMovesLeft()
        {
            int emptyCellCount = _board.CountEmptyCells();
            // Rounds the empty cell count down to even: 13 empty cells give 6 pairs and a result
            // of 12. It counts cells, not dominoes, and ignores whether the free cells are
            // adjacent.
            int pairs = emptyCellCount / 2; 
            return pairs*2;
        }

        /// <summary>
        /// Returns true if one of the players has won or if no more moves can be made
        /// </summary>
        /// <returns></returns>
        public override bool IsGameOver()
        {
            
            // Checks the player after the current one. Each path below calls ChangeTurn again, so
            // the current player is unchanged on return.
            ChangeTurn(); // need to change turn to check if that player can make any moves
            List<Ply> plies = GetValidPlies();
            if (plies.Count == 0)
            {
                // In normal play the player with no plies loses, so the last mover wins. In misère
                // the player who was just checked and has no plies wins.
                if (!IsMissere)
                {
                    _winner = _players[_lastPlayerMovedId];
                    ChangeTurn();
                }
                else //misere, reverse the winner
                {
                    _winner = _players[_currentPlayerId];
                    ChangeTurn();
                }
                _gameOver = true;
                return true;
            }
            ChangeTurn();
            return false;
        }

        public override void UndoLastMove()
        {
            // The aux stack grows and shrinks in step with _gameStates, so its count also tells
            // whether a move can be undone.
            if (_auxilaryGameState.Count == 0)
            {
                return;
            }

            // Both stacks are popped so they stay paired. The snapshot's current player is the one
            // who made the move, which also reverses the turn change that followed it.
            AuxilaryGameState ag = _auxilaryGameState.Pop();
            _lastPlayerMovedId = ag.LastPlayerMovedId;

            var gs = _gameStates.Pop();

            _currentPlayerId = gs.CurPlayerId;
            _winner = gs.Winner;
            _gameOver = gs.GameOver;

            Move move = gs.Move;
            undoLastMoveHelper(move);
        }

        protected override void undoLastMoveHelper(Move move)
        {
            // Clears both domino cells by writing EMPTY_CELL through the same path used to place
            // them.
            applyMove(move.GetEndPos(), move.GetMovingPiece(), EMPTY_CELL);
        }


        private void applyMove(Pos pos, MoveType moveType, int value)
        {
            // The second cell comes from the orientation: one column right for horizontal,
            // otherwise one row down, with Y passed as the row and X as the column.
            _board.SetPieceAt(pos, value);
            Pos otherPos;

            if (moveType == MoveType.HORIZONTAL)
            {
                otherPos = new Pos(pos.Y, pos.X + 1);
            }
            else
            {
                otherPos = new Pos(pos.Y + 1, pos.X);
            }

            _board.SetPieceAt(otherPos,value);
        }

        public override void Reset()
        {
            base.Reset();
            // Clears the aux stack and the last mover in step with the base reset of _gameStates,
            // then empties the board.
            _auxilaryGameState.Clear();
            _lastPlayerMovedId = -1;
            _board.Reset();
        }
    }
}
