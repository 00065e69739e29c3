namespace GameBackend2D
{
    /// <summary>
    /// Grid of T cells addressed by Pos, sized through SetDimensions.
    /// </summary>
    public interface IGameBoard<T>
    {
        /// <summary>
        /// Sets the dimensions of the game board.
        /// </summary>
        void SetDimensions(int rows, int columns);

        /// <summary>
        /// Should reset the board to its initial state. The board should still have the same dimensions.
        /// </summary>
        void Reset();

        /// <summary>
        /// Returns the object that is placed at position pos
        /// </summary>
        T GetPieceAt(Pos pos);

        /// <summary>
        /// Sets object obj, to place at position pos
        /// </summary>
        /// <returns>Should return false if operation failed</returns>
        bool SetPieceAt(Pos pos, T obj);

        /// <summary>
        /// Checks whether the position pos is inside the boundaries of the board
        /// </summary>
        bool IsWithinBounds(Pos pos);

        /// <returns>The number of rows on the board</returns>
        int GetRows();

        /// <returns>The number of columns on the board</returns>
        int GetColumns();
    }
}
