/*
 * Graph vertex wrapping a GameObject. The constructor copies that object's position once, so later
 * moves are not reflected. The vertex also holds an edge list and f, g, h and cameFrom fields,
 * which this class never sets.
 */
using System.Collections.Generic;
using UnityEngine;

    public class Node
    {
        public List<Edge> edgelist = new List<Edge>();
        public Node path;

        public GameObject id;
        public float xPos, yPos, zPos;
        public float f, g, h;
        public Node cameFrom;

        
        public Node(GameObject i)
        {
            id = i;
            xPos = i.transform.position.x;
            yPos = i.transform.position.y;
            zPos = i.transform.position.z;

            path = null;
        }

        public GameObject getId()
        {
            return id;
        }
    }
