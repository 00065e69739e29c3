/*
 * Game board of int cells, where EMPTY_CELL marks a free square and any other value marks a square
 * covered by a domino.
 */
using GameBackend2D;

namespace CramGame_Domineering
{
    public class GameBoard : BaseBoard<int>
    {
        public GameBoard(int r, int c) : base(r, c) { }
        public GameBoard() { }

        public int CountEmptyCells()
        {
            int cellCount = 0;
            // Counts by scanning every row and column of the backing array; GameRules uses the
            // count to estimate the moves left.
            for (int i = 0; i < _board.GetLength(0); i++)
            {
                for (int j = 0; j < _board.GetLength(1); j++)
                {
                    if( _board[i, j] == GameRules.EMPTY_CELL)
                    {
                        cellCount++;
                    }
                }
            }
            return cellCount;
        }

        public override bool IsEmpty(int row, int col)
        {
            if (_board[row, col] == GameRules.EMPTY_CELL) // empty
                return true;
            return false;
        }
    }
}
