// Stand-in for UnityEngine.AI.NavMeshAgent (Unity engine): moves straight toward its destination at its speed, no navmesh.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 m_Destination;
        private bool m_HasPath;
        private Vector3 m_Velocity;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;

        /// <summary>
        /// A velocity set here is only stored and is overwritten by the next step. Unlike in Unity,
        /// setting it does not move the agent.
        /// </summary>
        public Vector3 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        // Unity logs an error for these calls on an agent that is disabled or not on a navmesh.
        private bool RequireOnNavMesh(string what)
        {
            if (isActiveAndEnabled)
            {
                return true;
            }
            Debug.LogError("\"" + what + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        public bool SetDestination(Vector3 target)
        {
            if (!RequireOnNavMesh("SetDestination"))
            {
                return false;
            }
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        internal override void OnEngineDisable()
        {
            // A disabled agent loses its path, as Unity's does.
            m_HasPath = false;
            m_Velocity = Vector3.zero;
        }

        internal override void CopyEngineState(Component source, Func<object, object> remap)
        {
            NavMeshAgent s = (NavMeshAgent)source;
            speed = s.speed;
            angularSpeed = s.angularSpeed;
            acceleration = s.acceleration;
            stoppingDistance = s.stoppingDistance;
            updatePosition = s.updatePosition;
            updateRotation = s.updateRotation;
        }

        private void Step(float dt)
        {
            if (!m_HasPath || dt <= 0f)
            {
                if (!m_HasPath)
                {
                    m_Velocity = Vector3.zero;
                }
                return;
            }
            Vector3 pos = transform.position;
            Vector3 toTarget = m_Destination - pos;
            float dist = toTarget.magnitude;
            if (dist <= Math.Max(stoppingDistance, 1e-4f))
            {
                m_Velocity = Vector3.zero;
                return;
            }
            float stepLength = speed * dt;
            float travel = Math.Min(stepLength, dist - stoppingDistance);
            if (travel < 0f)
            {
                travel = 0f;
            }
            Vector3 dir = toTarget / dist;
            // Velocity jumps straight to full speed along the line to the destination.
            // Acceleration is never read, whereas Unity's agent speeds up and slows down by it and
            // follows a path around obstacles.
            m_Velocity = dir * speed;
            if (updatePosition)
            {
                transform.position = pos + dir * travel;
            }
            if (travel >= dist - stoppingDistance - 1e-6f)
            {
                // Arrived this frame.
                m_Velocity = Vector3.zero;
            }
            if (updateRotation)
            {
                Vector3 flat = new Vector3(dir.x, 0f, dir.z);
                if (flat.sqrMagnitude > 1e-8f)
                {
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
                }
            }
        }

        internal static void StepAll(float dt)
        {
            foreach (NavMeshAgent agent in EngineHost.s_Agents.ToArray())
            {
                if (agent.isActiveAndEnabled)
                {
                    agent.Step(dt);
                }
            }
        }
    }
}
