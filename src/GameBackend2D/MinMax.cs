/*
 * Generic game-tree search base. Subclasses supply ply generation, commit and undo, the heuristic
 * and the terminal test on the game given through SetBoard, which must be called before searching.
 * This class runs plain minimax, or the subclass's alpha-beta, to a depth chosen by difficulty.
 * During a search, root plies are recorded in _bestPlies keyed by score, and the result is a
 * random ply among those stored under the highest key.
 */
using System;
using System.Collections.Generic;

namespace GameBackend2D
{
	public abstract class MinMax<M,G> : IMinMax<M>
	{
		/// <summary>
		/// Array positions match the difficulty values 0 to 3.
		/// </summary>
		public static readonly int[] DIFFICULTY_LEVELS = { EASY, NORMAL, HARD, VERY_HARD, };
		public const int EASY = 0;
		public const int NORMAL = 1;
		public const int HARD = 2;
		public const int VERY_HARD = 3;
		
		public static readonly string[] DIFFICULTY_LEVELS_STRINGS = { EASY_STRING, NORMAL_SRING, HARD_STRING, VERY_HARD_STRING, };
		public const string EASY_STRING = "EASY";
		public const string NORMAL_SRING = "NORMAL";
		public const string HARD_STRING = "HARD";
		public const string VERY_HARD_STRING = "VERY_HARD";

		protected readonly Dictionary<string, int> _stringToDifLevel;
		protected readonly Dictionary<int, string> _difLevelToString;

		protected int _maximizerId;
		int _difficulty;
		
		protected int _depth;
		protected G _game;
		
		protected SortedDictionary<float, List<M>> _bestPlies;
		protected Random _rnd;

		public MinMax()
		{
			_stringToDifLevel = new Dictionary<String, int>
			{
				{EASY_STRING, EASY},
				{NORMAL_SRING, NORMAL},
				{HARD_STRING, HARD},
				{VERY_HARD_STRING,VERY_HARD}
			};
			
			_difLevelToString = new Dictionary<int, String>
			{
				{EASY, EASY_STRING},
				{NORMAL,NORMAL_SRING},
				{ HARD, HARD_STRING},
				{VERY_HARD, VERY_HARD_STRING}
			};

			// Placeholder depth, replaced by difficultySetup before every search.
			_depth = 1000;

			_rnd = new Random();
		}

		
	
		public int ConvertDifToInt(string diff)
		{
			int val;
			if (!_stringToDifLevel.TryGetValue(diff, out val))
			{
				// Unknown names give -1, and unknown numbers give an empty string below.
				return -1;
			}

			return val;
		}

		public string ConvertDifToString(int diff)
		{
			string val;
			if (!_difLevelToString.TryGetValue(diff, out val))
			{
				return string.Empty;
			}

			return val;
		}

		public void SetBoard(G game)
		{
			_game = game;
		}

		protected abstract float alphaBeta(int depth, bool isMaximizing, float a, float b);

		protected abstract void undoPly(M m);

		protected abstract void commitPly(M m);

		protected abstract List<M> getPossiblePlies();

		protected abstract float heuristic();

		protected abstract bool isTerminal();

		protected virtual void difficultySetup(int difficulty)
		{
			// Any value outside 1–3, including the -1 that getAiDif can return, falls through to
			// depth 2.
			if (difficulty == VERY_HARD)
			{
				_depth = 6;
			}
			else if (difficulty == HARD)
			{
				_depth = 4;
			}
			else if (difficulty == NORMAL)
			{
				_depth = 3;
			}
			else // EASY
			{
				_depth = 2;
			}
		}

		public virtual M GetBestPly(int difficulty)
		{
			difficultySetup(difficulty);
			// Fresh per search. It is keyed by score and holds root plies that reached or improved
			// the best value.
			_bestPlies = new SortedDictionary<float, List<M>>();
			minmax(0, true);
			List<M> temp = new List<M>();
			// SortedDictionary iterates keys in ascending order, so temp ends as the list for the
			// highest score. If nothing was recorded, temp is empty, Next(0) returns 0 and
			// indexing it throws.
			foreach(KeyValuePair<float, List<M>> entry in _bestPlies)
			{
				temp = entry.Value;
			}
			int index = _rnd.Next(temp.Count);
			return temp[index];
		}

		public virtual M GetBestPlyAlphaBeta(int difficulty)
		{
			difficultySetup(difficulty);
			_bestPlies = new SortedDictionary<float, List<M>>();
			// This method only reads _bestPlies, so the subclass's alphaBeta must fill it with
			// root plies.
			alphaBeta(0, true, float.MinValue, float.MaxValue);
			List<M> temp = new List<M>();
			foreach (KeyValuePair<float, List<M>> entry in _bestPlies)
			{
				temp = entry.Value;
			}

			int index = _rnd.Next(temp.Count);
			return temp[index];
		}

		protected virtual float minmax(int depth, bool isMaximizing)
		{
			if (_depth == depth || isTerminal())
			{
				return heuristic();
			}

			// The minimizer starts at the largest float and the maximizer at the most negative
			// one, so the first child always replaces it.
			float maxOutcome = float.MaxValue;
			if (isMaximizing)
			{
				maxOutcome = float.MinValue;
			}


			List<M> plies = getPossiblePlies();
			foreach (var ply in plies)
			{
				commitPly(ply);
				// depth is raised before recursing and lowered after, so depth - 1 == 0 marks
				// plies made at the root.
				depth += 1;
				var bestVal = minmax(depth, !isMaximizing);
				// Ties also update the running best. Example: root scores 2, 5, 5, 3 record 2:[a]
				// and 5:[b, c], while 3 is not recorded, so b or c is returned.
				if ((isMaximizing && bestVal >= maxOutcome) || (!isMaximizing && bestVal <= maxOutcome))
				{
					maxOutcome = bestVal;
					if (depth - 1 == 0)
					{
						List<M> temp;
						if (_bestPlies.TryGetValue(maxOutcome, out temp))
						{
							temp.Add(ply);
						}
						else
						{
							temp = new List<M>();
							temp.Add(ply);	
							_bestPlies.Add(maxOutcome, temp);
						}
					}
				}

				depth -= 1;
				// Undo restores the game before the next sibling ply is tried.
				undoPly(ply);
			}

			return maxOutcome;
		}
	}
}
