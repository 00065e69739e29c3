/*
 * Grid map contract for path finding: wall checks and setting, lookup of the eight neighbouring
 * positions (the four sides and the four diagonals), bounds checks, and three ASCII print forms
 * that optionally mark start, end and path.
 */
using System.Collections.Generic;

namespace GameBackend2D {
    public interface IAstarMap {
        bool IsWall(Pos pos);
        Pos GetUpPos(Pos pos);
        Pos GetDiagUpRighPos(Pos pos);
        Pos GetRighPos(Pos pos);
        Pos GetDiagDownRighPos(Pos pos);
        Pos GetDownPos(Pos pos);
        Pos GetDiagDownLefPos(Pos pos);
        Pos GetLefPos(Pos pos);
        Pos GetDiagUpLefPos(Pos pos);
        bool IsWithinBounds(Pos pos);
        void PrintMapInASCI();
        void PrintMapInASCI(Pos starPos, Pos endPos);
        void PrintMapInASCI(Pos starPos, Pos endPos, List<Pos> path);
        void SetWall(Pos pos);
    }
}
