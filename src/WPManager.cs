/*
 * Builds the graph at scene start by adding each waypoint as a node. Each Link then adds an edge
 * from node1 to node2, plus the reverse edge when its direction is BI. The graph is debug-drawn
 * every frame.
 */
using UnityEngine;

public class WPManager : MonoBehaviour
{
    public GameObject[] waypoints;
    public Link[] links;

    public Graph graph = new Graph();

    // Are there WPs in scene
    void Start()
    {
        // With no waypoints the links are ignored and the graph stays empty.
        if(waypoints.Length > 0)
        {
            foreach (GameObject wp in waypoints)
            {
                graph.AddNode(wp, true, true, true);
            }

            foreach (Link link in links)
            { 
                graph.AddEdge(link.node1, link.node2);
                if (link.dir == Link.direction.BI)
                {
                    graph.AddEdge(link.node2, link.node1);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        graph.debugDraw();
    }
}
