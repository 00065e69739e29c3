/*
 * Turn-based rules contract over ply and move types: valid plies, end, winner and draw checks,
 * turn changes, committing and undoing, player setup and reset.
 */
using System.Collections.Generic;

namespace GameBackend2D {
    public interface IGameRules<TPly, TMove>  {
        List<TPly> GetValidPlies();
        bool IsGameOver();
        Player GetWinner();
        bool IsDraw();
        Player GetCurrentPlayer();
        void ChangeTurn();
        void CommitMove(TMove move);
        void CommitPly(TPly ply);
        void UndoLastMove();
        void SetPlayer(int playerId, Player player);
        void Reset();
    }
}
