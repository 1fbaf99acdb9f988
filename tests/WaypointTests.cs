/*
 * Each test starts a Play session, advances it with frame counts and clicks, and then inspects the
 * WPManager, its waypoint objects and the "Tank" position. Together the tests check the waypoint
 * graph's node and edge counts, the removal of each marker's visuals, movement to fixed BuildList
 * positions, and the names the waypoints get.
 */
using UnityEngine;
using UnityPlayer;
using Xunit;

public class WaypointTests
{
    [Fact]
    public void TheManagerBuildsTheGraphBothWaysForBiLinksAndStripsTheMarkers()
    {
        // Two frames give the manager time to build its graph before the counts are read.
        var play = new Play(7).Run("frames 2");
        WPManager manager = Play.Get<WPManager>();
        Assert.Equal(6, manager.graph.nodes.Count);
        Assert.Equal(10, manager.graph.edges.Count);
        Assert.DoesNotContain("exception", play.Said());
        foreach (GameObject wp in manager.waypoints)
        {
            Assert.Null(wp.GetComponent<Renderer>());
            Assert.Null(wp.GetComponent<Collider>());
            Assert.Equal(0, wp.transform.childCount);
        }
    }

    [Fact]
    public void FollowPathSendsItsAgentToWaypointFourAndWaypointZero()
    {
        // One frame lets the scene start before the click, and 300 frames give the agent time to
        // arrive, since the position must match exactly.
        var play = new Play(7).Run("frames 1", "click Button_Heli", "frames 300");
        Transform tank = Play.Find("Tank").transform;
        Assert.Equal(BuildList.Waypoints[4], tank.position);
        // This second trip starts from waypoint four rather than from the spawn point.
        play.Run("click Button_Ruin", "frames 300");
        Assert.Equal(BuildList.Waypoints[0], tank.position);
    }

    [Fact]
    public void WaypointsAreNamedInOrderAndTheLabelShowsItsWaypointsName()
    {
        var play = new Play(7);
        // The label is found before any frame runs, but its text is read only after the first
        // frame.
        TextMesh label = Play.Find("WayPoint/Label").GetComponent<TextMesh>();
        play.Run("frames 1");
        WPManager manager = Play.Get<WPManager>();
        for (int i = 0; i < manager.waypoints.Length; i++)
            Assert.Equal("WP00" + (i + 1), manager.waypoints[i].name);
        Assert.Equal("WP001", label.text);
    }
}
