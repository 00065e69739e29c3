/*
 * Wraps a single domino Move as one turn for the search and the rules.
 */
namespace CramGame_Domineering
{
    public struct Ply
    {
        public Ply(Move m)
        {
            Move = m;
        }
        public Move Move { get; set; }
    }
}
