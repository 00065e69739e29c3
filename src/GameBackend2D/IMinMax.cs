/*
 * Contract for choosing a best ply at a difficulty, optionally with alpha-beta.
 */
namespace GameBackend2D {
    public interface IMinMax<M> {
        M GetBestPly(int difficulty);
        M GetBestPlyAlphaBeta(int difficulty);
    }
}
