/*
 * Stores a domino placement as its top or left cell plus its orientation. Both position getters
 * return that same cell, and the orientation is returned as the moving piece.
 */
using GameBackend2D;

namespace CramGame_Domineering
{
    public struct Move: IMove<MoveType>
    {
        private MoveType _moveType {get; set;}
        private Pos _pos {get; set;}

        public Move(Pos pos, MoveType moveType)
        {
            _moveType = moveType;
            _pos = pos;
        }

        public Pos GetEndPos()
        {
            return _pos;
        }

        public MoveType GetMovingPiece()
        {
            return _moveType;
        }

        public Pos GetStartPos()
        {
            return _pos;
        }
    }
}
