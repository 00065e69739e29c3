using System;
using System.Collections.Generic;
using System.Linq;

namespace GameBackend2D
{
	// Game rules should be for a two-player game
    public abstract class TwoPlayerGameRules<TPly,TMove,TBoard>: IGameRules<TPly,TMove>
	{

		/// <summary>
		/// Sentinel winner with id -1. IsDraw compares ids against it.
		/// </summary>
		public static Player NONE_PLAYER = new Player(-1,"Node",null,false);
		//Two players
		protected Player[] _players;
        
		protected int _currentPlayerId;
        protected Player _winner;
        protected bool _gameOver;
        /// <summary>
        /// A stack of previous game states
        /// </summary>
        protected Stack<GameState<TMove>> _gameStates = new Stack<GameState<TMove>>(100);

        protected TBoard _board;

        // Returns whether or not the game is over
        public abstract Boolean IsGameOver();

        // Commits a move on the board
        public abstract void CommitPly(TPly ply);

        // Gets all of the valid moves possible for the current state
        public abstract List<TPly> GetValidPlies(); 


        /// <summary>
        /// Init the game rules with the given board
        /// </summary>
        /// <param name="board"></param>
		public TwoPlayerGameRules() : this(default(TBoard)){}
		/// <summary>
		/// Both player slots stay null until SetPlayer is called. Player 0 moves first by default.
		/// </summary>
		public TwoPlayerGameRules(TBoard board)
		{
			_board = board;
			_players = new Player[2];
			_currentPlayerId = 0;
			_winner = NONE_PLAYER;
		}
		
		public void setBoard(TBoard board)
		{
			_board = board;
		}

		/// <summary>
		/// Change the turn to the opposite player
		/// </summary>
		public void ChangeTurn()
		{
            // Ids alternate between 0 and 1 only.
            if(_currentPlayerId==0)
            {
                _currentPlayerId = 1;
            }else
            {
                _currentPlayerId = 0;
            }
		}

		/// <summary>
		/// Add a player to the game
		/// </summary>
		/// <param name="playerId"></param>
		/// <param name="player"></param>
		public void SetPlayer(int playerId, Player player)
		{
			// playerId must be 0 or 1, or the array index throws.
			_players[playerId] = player;
		}

		/// <summary>
		/// Return the current player id
		/// </summary>
		/// <returns></returns>
		public Player GetCurrentPlayer()
		{
			return _players[_currentPlayerId];

		}

        /// <summary>
        /// Get the winner of the game.
        /// </summary>
        /// <returns>The player who won or NONE_PLAYER if noone won</returns>
        public Player GetWinner()
        {
            // NONE_PLAYER is returned until the game is over, whatever _winner holds.
            if (!_gameOver)
            {
                return NONE_PLAYER;
            }
            return _winner;
        }
        /*
         * Returns whether or not the game is a draw
         * */
        public bool IsDraw()
        {
            if(_gameOver && _winner.Id==NONE_PLAYER.Id)
            {
                return true;
            }
            return false;
        }

        /*
         * Initializes one of the players to move first at the beginning of the game
         * 1 means player 2 moves first
         * 0 means player 1 moves first
         * */
        public Boolean SetFirstPlayerToMove(int index)
        {
            // _players is a fixed array of 2, so only 0 and 1 are accepted.
            if(index<0 || index >= _players.Count())
            {
                return false;
            }
            _currentPlayerId = index;
            return true;
        }

        // must call commitMove(move) in implementations
        // show make sure to save the players, currentPlayer, winner, and gameover state
        /*
         * Undoes the last move committed to the board
         * */
        public virtual void UndoLastMove()
        {
            // Nothing to undo is a no-op.
            if (_gameStates.Count == 0)
                return;

            var gs =_gameStates.Pop();

            // Player references are restored from the snapshot along with the turn and result.
            _players[0] = gs.Player1;
            _players[1] = gs.Player2;
            _currentPlayerId = gs.CurPlayerId;
            _winner = gs.Winner;
            _gameOver = gs.GameOver;

            TMove move = gs.Move;
            undoLastMoveHelper(move);
        } 
        // Must call the implementation specific undo last move helper function
        protected abstract void undoLastMoveHelper(TMove move);

        // must call this in implementations
        /* 
         * Commits the move to the board
         * */
        public virtual void CommitMove(TMove move)
        {
            // The snapshot is taken before the move is applied, so undo returns to the pre-move
            // turn and result.
            _gameStates.Push(new GameState<TMove>(_players,
                                            _currentPlayerId,
                                            move,
                                            _winner,
                                            _gameOver) );
        }

       
        /* 
         * Resets all of the variables in the game
         * */
        public virtual void Reset()
        {
            // The board is not touched here. Subclasses reset it themselves.
            _currentPlayerId = 0;
            _winner = NONE_PLAYER;
            _gameOver = false;
            _gameStates.Clear();
        }
    }
}
