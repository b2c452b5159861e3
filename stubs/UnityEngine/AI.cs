// Stand-in for the Unity engine: plain navigation (UnityEngine.AI). An agent walks straight to its
// destination at its speed and stops at its stopping distance.
using System;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }
    public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }

    public class NavMeshPath
    {
        public NavMeshPathStatus status = NavMeshPathStatus.PathComplete;
        public Vector3[] corners = new Vector3[0];
        public void ClearCorners() { corners = new Vector3[0]; }
    }
    public struct NavMeshHit { public Vector3 position, normal; public float distance; public bool hit; public int mask; }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>
        /// Always true with the point itself here, ignoring the distance and mask; Unity returns
        /// false when no NavMesh lies within the distance.
        /// </summary>
        public static bool SamplePosition(Vector3 p, out NavMeshHit hit, float max, int mask) { hit = new NavMeshHit { position = p, hit = true }; return true; }
        /// <summary>
        /// Here the path is a straight segment that is always complete; Unity routes it over the
        /// NavMesh.
        /// </summary>
        public static bool CalculatePath(Vector3 a, Vector3 b, int mask, NavMeshPath path) { path.corners = new[] { a, b }; path.status = NavMeshPathStatus.PathComplete; return true; }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 dest;
        bool has;
        public float speed = 3.5f, angularSpeed = 120, acceleration = 8, stoppingDistance, radius = 0.5f, height = 2, baseOffset;
        public bool isStopped, autoBraking = true, updateRotation = true, updatePosition = true, autoRepath = true;
        public int avoidancePriority = 50, areaMask = -1;
        public ObstacleAvoidanceType obstacleAvoidanceType;
        public Vector3 velocity { get; set; }
        public bool pathPending => false;
        public bool isOnNavMesh => enabled && gameObject.activeInHierarchy;
        public bool hasPath => has;
        public NavMeshPath path { get { NavMeshPath p = new NavMeshPath(); if (has) p.corners = new[] { transform.position, dest }; return p; } set { } }
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
        public Vector3 destination { get => has ? dest : transform.position; set => SetDestination(value); }
        public Vector3 nextPosition { get => transform.position; set { } }
        public Vector3 steeringTarget => dest;
        public float remainingDistance => has ? Vector3.Distance(Flat(transform.position), Flat(dest)) : 0;
        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);
        public bool SetDestination(Vector3 d) { dest = d; has = true; return true; }
        public void ResetPath() { has = false; velocity = Vector3.zero; }
        public bool Warp(Vector3 p) { transform.position = p; has = false; return true; }
        public void Move(Vector3 offset) { transform.position += offset; }
        public bool CalculatePath(Vector3 t, NavMeshPath p) => NavMesh.CalculatePath(transform.position, t, -1, p);
        public bool SetPath(NavMeshPath p) { if (p.corners.Length > 0) SetDestination(p.corners[p.corners.Length - 1]); return true; }

        void Update()
        {
            if (!has || isStopped) { velocity = Vector3.zero; return; }
            Vector3 to = Flat(dest) - Flat(transform.position);
            float d = to.magnitude;
            if (d <= Math.Max(stoppingDistance, 0.01f)) { velocity = Vector3.zero; return; }
            float step = Math.Min(speed * Time.deltaTime, d - stoppingDistance);
            Vector3 dir = to / d;
            velocity = dir * speed;
            if (updatePosition) transform.position += dir * Math.Max(0, step);
            // Here the agent turns and reaches full speed at once; Unity's agent turns at
            // angularSpeed and speeds up at acceleration.
            if (updateRotation) transform.rotation = Quaternion.LookRotation(dir);
        }
    }
    public class NavMeshObstacle : Behaviour { public bool carving; }
}
