// Stand-in for the waypoint demo scene (7): waypoints with their editor markers and labels, the
// links between them, and a tank that FollowPath sends to waypoint 4 (heli) or 0 (ruin).
using UnityEngine;
using UnityEngine.AI;

namespace UnityPlayer
{
    public static partial class BuildList
    {
        public static readonly Vector3[] Waypoints =
        {
            new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(20, 0, 10), new Vector3(10, 0, 20), new Vector3(30, 0, 30), new Vector3(-10, 0, 10)
        };

        private static void WaypointDemo()
        {
            NavMesh.SetWalkableArea(new Vector2(-50, -50), new Vector2(50, 50));
            WPManager manager = Obj("WPManager").AddComponent<WPManager>();
            manager.waypoints = new GameObject[Waypoints.Length];
            for (int i = 0; i < Waypoints.Length; i++)
            {
                GameObject wp = Box("WayPoint", null, Waypoints[i], Vector3.one, "wp");
                // Unity's Renderer is abstract and cannot be added with AddComponent. This stub
                // adds one directly, so AddNode's removeRenderer flag has a marker to destroy.
                wp.AddComponent<Renderer>();
                GameObject label = Obj("Label", wp, new Vector3(0, 1, 0));
                label.AddComponent<TextMesh>();
                label.AddComponent<WaypointDebug>();
                manager.waypoints[i] = wp;
            }
            manager.links = new[]
            {
                Link(manager, 0, 1, global::Link.direction.BI), Link(manager, 1, 2, global::Link.direction.BI),
                Link(manager, 2, 3, global::Link.direction.UNI), Link(manager, 3, 4, global::Link.direction.BI),
                Link(manager, 2, 4, global::Link.direction.UNI), Link(manager, 0, 5, global::Link.direction.BI)
            };

            GameObject tank = Obj("Tank", null, new Vector3(0, 0, -5));
            NavMeshAgent agent = tank.AddComponent<NavMeshAgent>();
            agent.speed = 10;
            FollowPath follow = tank.AddComponent<FollowPath>();
            follow.wpManager = manager.gameObject;

            GameObject canvas = Obj("Canvas");
            Label("Text_Heli", Button("Button_Heli", canvas, follow.GoToHeli).gameObject, "Heli");
            Label("Text_Ruin", Button("Button_Ruin", canvas, follow.GoToRuin).gameObject, "Ruin");
            EventSystem();
        }

        private static Link Link(WPManager manager, int from, int to, Link.direction dir) =>
            new Link { node1 = manager.waypoints[from], node2 = manager.waypoints[to], dir = dir };
    }
}
