/*
 * Chooses computer moves for the domino game by searching the game tree, using either plain
 * minimax or alpha-beta, with this game's rules plugged into the generic MinMax base. Both
 * searches work directly on the shared GameRules object. Each candidate ply is committed, which
 * also passes the turn, then searched recursively, then undone, so the board and the current
 * player are as they were when a branch returns. Root plies that improve the running score are
 * filed in _bestPlies under their score. Scores come only from positions where the side to move
 * has no plies, because heuristic always returns 0 and isTerminal always returns false.
 */
using System.Collections.Generic;
using System;
using GameBackend2D;
namespace CramGame_Domineering
{
    // Algorithms shown here:
    // // https://en.wikipedia.org/wiki/Minimax#Pseudocode
    public class CramMinMax : MinMax<Ply, GameRules>
    {
        public CramMinMax()
        {
        }

        /// <summary>
        /// Sets the search depth from the difficulty. A depth of 10000 searches to the end of any
        /// game that fits on the board, and a depth of 1 looks one ply ahead, where every reply
        /// scores 0. Full search starts once the move estimate drops to 8 on NORMAL, 12 on HARD and
        /// 16 on VERY_HARD. EASY always uses depth 1, and a difficulty that matches none of these
        /// leaves _depth unchanged.
        /// </summary>
        protected override void difficultySetup(int difficulty)
        {
            int movesLeft = calculateMovesLeft();
            if (difficulty == VERY_HARD)
            {

                if (movesLeft <= 16)
                {
                    _depth = 10000;
                }
                else
                {
                    _depth = 1;
                }
            }
            else if (difficulty == EASY)
            {
                _depth = 1;
            }
            else if (difficulty == NORMAL)
            {
                if (movesLeft <= 8)
                    _depth = 10000;
                else
                    _depth = 1;
            }
            else if (difficulty == HARD)
            {
                if (movesLeft <= 12)
                    _depth = 10000;
                else
                    _depth = 1;
            }
        }

        private int calculateMovesLeft()
        {
            return _game.ApproximateMovesLeft();
        }

        //https://en.wikipedia.org/wiki/Alpha%E2%80%93beta_pruning#Pseudocode
        protected override float alphaBeta(int depth, bool isMaximizing, float alpha, float beta)
        {
            // The depth cut is tested before the no-plies check, so at depth 1 a child position
            // where the opponent is already stuck still scores 0.
            if (depth == _depth || isTerminal())
            {
                return heuristic();
            }

            List<Ply> plies = getPossiblePlies();
            // A side with no plies has lost in normal play and won in misère. The maximizing side
            // gets float.MinValue for a loss and float.MaxValue for a win, and the minimizing side
            // gets the reverse.
            if (plies == null || plies.Count == 0)
            {
                if (isMaximizing && _game.IsMissere)
                    return float.MaxValue;
                else if(isMaximizing && !_game.IsMissere)
                    return float.MinValue;
                else if (!isMaximizing && _game.IsMissere)
                    return float.MinValue;
                else if (!isMaximizing && !_game.IsMissere)
                    return float.MaxValue;
            }

            foreach (Ply ply in plies)
            {
                commitPly(ply);
                // depth is raised around the recursive call and lowered after it, so right after
                // the increment, depth - 1 == 0 marks a ply made from the root position.
                depth++;
                float evaluation = alphaBeta(depth, !isMaximizing, alpha, beta); // get new children's value
                if ((isMaximizing && evaluation > alpha) || (!isMaximizing && evaluation < beta) )
                {
                    if (isMaximizing)
                        alpha = evaluation;
                    else
                        beta = evaluation;

                    // Only root plies are recorded, and only when they strictly raise alpha or
                    // lower beta, so a later ply that merely ties the best score is not added.
                    if (depth - 1 == 0)
                    {
                        List<Ply> lst;
                        if (_bestPlies.TryGetValue(evaluation, out lst))
                        {
                            lst.Add(ply);
                        }
                        else
                        {
                            lst = new List<Ply>();
                            lst.Add(ply);
                            _bestPlies.Add(evaluation, lst);
                        }
                    }
                }
                depth--;
                undoPly(ply);

                // Once alpha meets beta, the remaining sibling plies cannot change the parent's
                // choice, so the loop stops after the current ply has been undone.
                if (isMaximizing)
                {
                    if (alpha >= beta)
                        return alpha;
                }
                else
                {
                    if (alpha >= beta)
                        return beta;
                }

            }

            // If no root ply was recorded, one ply is picked at random and filed under score 0.
            if(depth == 0 && _bestPlies.Count == 0)
            {
                List<Ply> lst = new List<Ply>();
                Ply p = plies[_rnd.Next(plies.Count)];
                lst.Add(p);
                _bestPlies.Add(0.0f, lst);
            }

            if (isMaximizing)
                return alpha;
            else
                return beta;
        }

        // https://en.wikipedia.org/wiki/Minimax#Minimax_algorithm_with_alternate_moves
        protected override float minmax(int depth, bool isMaximizing)
        {
            if (depth == _depth || isTerminal())
            {
                return heuristic();
            }

            // bestMove starts at the worst value for the side to move. With depth 1 every root ply
            // scores 0, and because the comparison below uses >= and <=, all of them end up in
            // _bestPlies under key 0.
            float bestMove = float.MaxValue;
            if (isMaximizing)
            {
                bestMove = float.MinValue;
            }

    
            List<Ply> plies = getPossiblePlies();
            if (plies == null || plies.Count == 0)
            {
                if (isMaximizing && _game.IsMissere)
                    return float.MaxValue;
                else if (isMaximizing && !_game.IsMissere)
                    return float.MinValue;
                else if (!isMaximizing && _game.IsMissere)
                    return float.MinValue;
                else if (!isMaximizing && !_game.IsMissere)
                    return float.MaxValue;
            }

            foreach (Ply ply in plies)
            {
                commitPly(ply);
                depth++;
                float evaluation = minmax(depth, !isMaximizing); // get new children's value
                if ((isMaximizing && evaluation >= bestMove) || (!isMaximizing && evaluation <= bestMove) )
                {
                    bestMove = evaluation;
                    // Unlike alphaBeta, ties are recorded too, so one key can collect several
                    // equally scored root plies.
                    if (depth - 1 == 0)
                    {
                        List<Ply> lst;
                        if (_bestPlies.TryGetValue(bestMove, out lst))
                        {
                            lst.Add(ply);
                        }
                        else
                        {
                            lst = new List<Ply>();
                            lst.Add(ply);
                            _bestPlies.Add(bestMove, lst);
                        }
                    }
                }
                depth--;
                undoPly(ply);
            }

            if(depth == 0 && _bestPlies.Count == 0)
            {
                List<Ply> lst = new List<Ply>();
                Ply p = plies[_rnd.Next(plies.Count)];
                lst.Add(p);
                _bestPlies.Add(0.0f, lst);
            }

            return bestMove;
        }

        protected override void commitPly(Ply ply)
        {
            // The turn is changed after committing so the recursive call generates the opponent's
            // plies. UndoLastMove restores the saved current player, so undoPly needs no
            // ChangeTurn.
            _game.CommitPly(ply);
            _game.ChangeTurn();
        }

        protected override void undoPly(Ply ply)
        {
            _game.UndoLastMove();
        }

        protected override List<Ply> getPossiblePlies()
        {
            return _game.GetValidPlies();
        }

        protected override float heuristic()
        {
            return 0;
        }

        protected override Boolean isTerminal()
        {
            return false;
        }
    }
}
