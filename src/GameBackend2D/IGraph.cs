/*
 * Generic graph contract with node and edge types: node creation and removal, connections, degree
 * and counts, edge endpoints, and three searches returning node lists between two nodes.
 */
using System.Collections.Generic;

namespace GameBackend2D {
    public interface IGraph<N, E> {
        int Degree(N node);
        N AddNode();
        N AddNode(N toAdd);
        N AddNode(N toAdd, List<N> adjastentTo);
        int NumberOfEdges();
        int NumberOfNodes();
        void ConnectNodes(N sourceNode, N targetNode);
        bool RemoveNode(N toRemove);
        N Source(E edge);
        N Target(E edge);

        List<N> DFS(N start, N end);
        List<N> Bfs(N start, N end);
        List<N> Astar(N start, N end);
    }
}
