/// <summary>
/// One directed link between two nodes, running from startNode to endNode.
/// </summary>
public class Edge
{
    public Node startNode;
    public Node endNode;

    public Edge(Node from, Node to)
    {
        startNode = from;
        endNode = to;
    }
}
