/*
 * Defines contracts for a move's start, end and piece, and per-player scores.
 */
namespace GameBackend2D
{
    public interface IMove<T>
    {
        Pos GetStartPos();
        Pos GetEndPos();
        T GetMovingPiece();
    }

    public interface IScoreTracker
    {
        float GetPlayerScore(int playerIndex);
    }
}
