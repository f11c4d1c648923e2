// Part of the Unity engine stand-in: NavMeshAgent, moving straight on x/z toward its destination (no real navmesh).
using System;

namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        [NonSerialized] Vector3 target, motion;
        [NonSerialized] bool hasPath;

        public Vector3 destination { get { return hasPath ? target : transform.position; } set { target = value; hasPath = true; } }

        public Vector3 velocity { get { return enabled ? motion : Vector3.zero; } set { motion = value; } }

        void Update()
        {
            Vector3 d = target - transform.position;
            d.y = 0;
            float dist = d.magnitude;
            motion = Vector3.zero;
            if (!hasPath || dist <= stoppingDistance || dist < 1e-5f || Time.deltaTime <= 0) return;
            // Full speed is reached at once; Unity's agent builds up to speed by its acceleration
            // setting.
            Vector3 step = d / dist * Mathf.Min(speed * Time.deltaTime, dist);
            transform.position += step;
            motion = step / Time.deltaTime;
        }
    }
}
