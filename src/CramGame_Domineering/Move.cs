using GameBackend2D;

namespace CramGame_Domineering
{
    public struct Move: IMove<MoveType>
    {
        private MoveType _posType {get; set;}
        private Pos _pos {get; set;}

        public Move(Pos pos, MoveType posType)
        {
            _posType = posType;
            _pos = pos;
        }

        public Pos GetEndPos()
        {
            return _pos;
        }

        public MoveType GetMovingPiece()
        {
            return _posType;
        }

        public Pos GetStartPos()
        {
            return _pos;
        }
    }
}
