using System;

namespace GameBackend2D
{
	/// <summary>
	/// Grid of T cells stored as [row, column], so a Pos reads Y as the row and X as the column.
	/// Each game says which value is an empty cell.
	/// </summary>
	public abstract class BaseBoard<T> : IGameBoard<T>
	{
		protected T[,] _board;

		public BaseBoard() : this(0, 0)
		{
		}

		public BaseBoard(int rows, int columns)
		{
			Init(rows, columns);
		}

		/// <summary>
		/// Re-initialises the board at the given size, with every cell cleared.
		/// </summary>
		public void Init(int rows, int columns)
		{
			_board = new T[rows, columns];
		}

		public void SetDimensions(int rows, int columns)
		{
			Init(rows, columns);
		}

		/// <summary>
		/// Keeps the size and sets every cell back to the default of T.
		/// </summary>
		public void Reset()
		{
			Array.Clear(_board, 0, _board.Length);
		}

		public T GetPieceAt(Pos pos)
		{
			return _board[pos.Y, pos.X];
		}

		public bool SetPieceAt(Pos pos, T obj)
		{
			if (!IsWithinBounds(pos))
			{
				return false;
			}

			_board[pos.Y, pos.X] = obj;
			return true;
		}

		public bool IsWithinBounds(Pos pos)
		{
			return pos.Y >= 0 && pos.Y < GetRows() && pos.X >= 0 && pos.X < GetColumns();
		}

		public int GetRows()
		{
			return _board.GetLength(0);
		}

		public int GetColumns()
		{
			return _board.GetLength(1);
		}

		public abstract bool IsEmpty(int row, int col);

		public bool IsWholeBoardEmpty()
		{
			for (int row = 0; row < GetRows(); row++)
			{
				for (int col = 0; col < GetColumns(); col++)
				{
					if (!IsEmpty(row, col))
					{
						return false;
					}
				}
			}

			return true;
		}
	}
}
