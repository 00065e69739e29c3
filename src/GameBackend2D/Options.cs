/*
 * Holds game settings: board size, the player list, AI difficulty per player keyed by list index,
 * and which player index moves first, optionally rotating between games. Player is a struct, so
 * each setter copies an entry out of the list, changes it and writes it back.
 */
using System;
using System.Collections.Generic;

namespace GameBackend2D
{
	[Serializable]
	public class Options
	{
		private bool _switchFirstPlay;
		private int _playerIndexThatMovesFirst;

		protected List<Player> _players;
		protected Dictionary<int, int> _playerIndexToDif;

		public Options()
		{
			_players = new List<Player>();
			_playerIndexToDif = new Dictionary<int, int>();
			_playerIndexThatMovesFirst = 0;
		}

		public int Rows { get; set; }

		public int Columns { get; set; }

		/// <summary>
		/// Turning switching off resets the first mover to index 0.
		/// </summary>
		public bool DoSwitchPlayerWhoMovesFirst
		{
			get => _switchFirstPlay;
			set
			{
				_switchFirstPlay = value;
				if (!_switchFirstPlay)
				{
					_playerIndexThatMovesFirst = 0;
				}
			}
		}

		public int PlayerToMoveFirst
		{
			get => _playerIndexThatMovesFirst;
			set
			{
				// Values at or past the player count reset to 0. Negative values are stored as
				// given.
				if (value >= _players.Count)
				{
					_playerIndexThatMovesFirst = 0;
					return;
				}

				_playerIndexThatMovesFirst = value;
			}
		}

		public bool SwitchPlayerThatMovesFirst()
		{
			if (!DoSwitchPlayerWhoMovesFirst)
			{
				return false;
			}

			if (DoSwitchPlayerWhoMovesFirst)
			{
				// Wraps around: with 2 players the first mover goes 0, 1, 0.
				_playerIndexThatMovesFirst++;
				if (_playerIndexThatMovesFirst >= _players.Count)
				{
					_playerIndexThatMovesFirst = 0;
				}
			}

			return true;
		}


		public void AddPlayer(Player player)
		{
			_players.Add(player);
		}

		public Player GetPlayer(int index)
		{
			if (!IsIndexWithinPlayerBounds(index))
			{
				throw new ArgumentOutOfRangeException();
			}

			return _players[index];
		}

		public int SetPlayer(Player player, int index)
		{
			// An index equal to the count appends a player. Larger or negative indexes return -1.
			if (index < 0 || index > _players.Count)
			{
				return -1;
			}

			if (index == _players.Count)
			{
				_players.Add(player);
			}
			else
			{
				_players[index] = player;
			}

			return 0;
		}


		public bool IsIndexWithinPlayerBounds(int index)
		{
			if (index >= _players.Count || index < 0)
			{
				return false;
			}

			return true;
		}

		public int setPlayerName(string name, int index)
		{
			if (!IsIndexWithinPlayerBounds(index))
			{
				return -1;
			}

			var temp = _players[index];
			temp.Name = name;
			_players[index] = temp;
			return 0;
		}

		public int setPlayerColour(byte[] colour, int index)
		{
			if (!IsIndexWithinPlayerBounds(index))
			{
				return -1;
			}

			if (colour == null || colour.Length != 3)
			{
				return -1;
			}

			var temp = _players[index];
			// The struct copy shares its Colour array reference with the list entry, so CopyTo
			// writes into that same array.
			colour.CopyTo(temp.Colour, 0);
			_players[index] = temp;
			return 0;
		}

		public int setHumanAI(bool isHuman, int index, int difficulty)
		{
			if (!IsIndexWithinPlayerBounds(index))
			{
				return -1;
			}

			var temp = _players[index];
			temp.IsHuman = isHuman;
			_players[index] = temp;

			if (!isHuman)
			{
				// Removing first lets Add replace an existing difficulty without a duplicate-key
				// exception.
				_playerIndexToDif.Remove(index);
				_playerIndexToDif.Add(index, difficulty);
			}
			else
			{
				_playerIndexToDif.Remove(index);
			}

			return 0;
		}

		public int getAiDif(int index)
		{
			if (!IsIndexWithinPlayerBounds(index))
			{
				return -1;
			}

			var temp = _players[index];
			if (temp.IsHuman)
			{
				return -1;
			}

			int difficulty;
			// With no stored difficulty, TryGetValue leaves 0, which is EASY.
			_playerIndexToDif.TryGetValue(index, out difficulty);
			return difficulty;
		}

		public bool RemovePlayer(Player player)
		{
			_playerIndexToDif.Remove(player.Id);
			return _players.Remove(player);
		}

		public int RemovePlayer(int index)
		{
			if (!IsIndexWithinPlayerBounds(index))
			{
				return -1;
			}

			_playerIndexToDif.Remove(index);
			_players.RemoveAt(index);
			return 0;
		}
	}
}
