using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Waypoint graph: one node per waypoint and one edge per one-way link.
/// </summary>
public class Graph
{
    public List<Edge> edges = new List<Edge>();
    public List<Node> nodes = new List<Node>();

    /// <summary>
    /// The flags strip the waypoint's editor marker at play time: its renderer, its collider and
    /// its label (the child carrying the TextMesh).
    /// </summary>
    public void AddNode(GameObject id, bool removeRenderer, bool removeCollider, bool removeId)
    {
        nodes.Add(new Node(id));

        if (removeRenderer)
            Object.Destroy(id.GetComponent<Renderer>());

        if (removeCollider)
            Object.Destroy(id.GetComponent<Collider>());

        if (removeId)
        {
            TextMesh label = id.GetComponentInChildren<TextMesh>();
            if (label != null)
                Object.Destroy(label.gameObject);
        }
    }

    // Links the nodes of two waypoints one way; a waypoint with no node adds nothing.
    public void AddEdge(GameObject fromNode, GameObject toNode)
    {
        Node from = FindNode(fromNode);
        Node to = FindNode(toNode);

        if (from != null && to != null)
        {
            Edge edge = new Edge(from, to);
            edges.Add(edge);
            from.edgelist.Add(edge);
        }
    }

    Node FindNode(GameObject id)
    {
        foreach (Node node in nodes)
        {
            if (node.getId() == id)
                return node;
        }

        return null;
    }

    public void debugDraw()
    {
        foreach (Edge edge in edges)
        {
            Debug.DrawLine(edge.startNode.id.transform.position, edge.endNode.id.transform.position, Color.red);
        }
    }
}
