namespace GameBackend2D
{
    /// <summary>
    /// Declares no members, so any type can serve as a board position by implementing it.
    /// </summary>
    public interface Pos
    {

    }
}
