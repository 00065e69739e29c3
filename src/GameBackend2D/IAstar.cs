/*
 * Contract for finding a shortest path between two positions on a map.
 */
using System.Collections.Generic;

namespace GameBackend2D {
    public interface IAstar {
        List<Pos> FindShortestPath(Pos startPos, Pos endPos, IAstarMap map);
    }
}
