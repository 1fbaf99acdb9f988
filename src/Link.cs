/*
 * Serializable pair of GameObjects, joined one way or both ways.
 */
using UnityEngine;

[System.Serializable]
public struct Link
{
    public enum direction
    {
        UNI = 0,
        BI = 1
    }
    public GameObject node1;
    public GameObject node2;
    public direction dir;
}
