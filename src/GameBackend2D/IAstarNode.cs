/*
 * Path-finding node: position, link to a previous node, heuristic, start distance, comparable
 * priority.
 */
using System;

namespace GameBackend2D {
    public interface IAstarNode {
        Pos Pos { get; set; }
        IAstarNode Prev { get; set; }
        float HeuristiValue { get; set; }
        float DistanceFromStart { get; set; }
        IComparable  Priority { get; set; }
    }
}
