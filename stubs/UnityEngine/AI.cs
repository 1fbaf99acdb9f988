// Stand-in for Unity's navigation (UnityEngine.AI): the baked navmesh is a flat walkable rectangle
// at y = 0 that each scene sets, and an agent drives its object straight toward its destination.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        private static bool baked;
        private static Vector2 min, max;

        /// <summary>The scene's walkable rectangle, from min to max in x and z (the stand-in's baked navmesh).</summary>
        public static void SetWalkableArea(Vector2 areaMin, Vector2 areaMax)
        {
            baked = true;
            min = areaMin;
            max = areaMax;
        }

        internal static void ClearWalkableArea() => baked = false;

        /// <summary>The nearest walkable point to the source, if it lies within maxDistance.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            var p = new Vector3(System.Math.Clamp(sourcePosition.x, min.x, max.x), 0, System.Math.Clamp(sourcePosition.z, min.y, max.y));
            hit = new NavMeshHit { position = p };
            return baked && Vector3.Distance(sourcePosition, p) <= maxDistance;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float radius = 0.5f;
        public bool isStopped;
        private Vector3 destination;
        private bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            NavMesh.SamplePosition(target, out NavMeshHit hit, float.PositiveInfinity, NavMesh.AllAreas);
            destination = hit.position;
            hasPath = true;
            return true;
        }

        /// <summary>Paths are found at once here, so none is ever pending.</summary>
        public bool pathPending => false;

        public float remainingDistance
        {
            get
            {
                Vector3 to = destination - transform.position;
                to.y = 0;
                return hasPath ? to.magnitude : 0f;
            }
        }

        /// <summary>Moves speed units a second toward the destination and turns the object toward its way.</summary>
        internal void Step(float dt)
        {
            float left = remainingDistance;
            if (!hasPath || isStopped || left < 1e-4f) return;
            Transform t = transform;
            Vector3 to = destination - t.position;
            to.y = 0;
            Vector3 way = to / left;
            t.position += way * System.Math.Min(speed * dt, left);
            Quaternion goal = Quaternion.LookRotation(way);
            Quaternion now = t.rotation;
            float dot = System.Math.Abs(now.x * goal.x + now.y * goal.y + now.z * goal.z + now.w * goal.w);
            float angle = (float)(2 * System.Math.Acos(System.Math.Min(1f, dot)) * Mathf.Rad2Deg);
            t.rotation = angle < 1e-3f ? goal : Quaternion.Slerp(now, goal, angularSpeed * dt / angle);
        }
    }
}
