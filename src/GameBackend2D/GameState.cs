namespace GameBackend2D
{
	public struct GameState<TMove>
	{
		//for PlayerVsPlayer
		public Player Player1;

		public Player Player2;

		// general
		public int CurPlayerId;

		public TMove Move;
		public Player Winner;
		public bool GameOver; // indicates whether the game is over or not

		/// <summary>
		/// players needs at least two entries, and only the first two are kept.
		/// </summary>
		public GameState(Player[] players, int curPlayer, TMove move, Player winner, bool gameOver)
		{
			Player1 = players[0];
			Player2 = players[1];
			CurPlayerId = curPlayer;
			Move = move;
			Winner = winner;
			GameOver = gameOver;
		}


	}
}
