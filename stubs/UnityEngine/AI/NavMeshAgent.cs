// Stand-in for Unity's NavMeshAgent: walks straight over the floor (x and z) towards its destination, no navmesh.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool isStopped;
        public bool updateRotation = true;
        [System.NonSerialized] Vector3 target;

        [field: System.NonSerialized] public bool hasPath { get; private set; }
        [field: System.NonSerialized] public Vector3 velocity { get; private set; }
        public bool pathPending { get { return false; } }
        public bool isOnNavMesh { get { return true; } }

        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { target = value; hasPath = true; }
        }

        // Distance left over the floor; the agent keeps its own height.
        public float remainingDistance
        {
            get
            {
                if (!hasPath) return 0f;
                Vector3 d = target - transform.position;
                d.y = 0f;
                return d.magnitude;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always true; Unity returns false when the request fails.
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        private void Update()
        {
            velocity = Vector3.zero;
            float left = remainingDistance - stoppingDistance;
            if (!hasPath || isStopped || left <= 1e-4f) return;
            Vector3 dir = target - transform.position;
            dir.y = 0f;
            dir = dir.normalized;
            transform.position += dir * Mathf.Min(speed * Time.deltaTime, left);
            // acceleration is ignored; Unity ramps velocity up rather than starting at full speed.
            velocity = dir * speed;
            if (!updateRotation) return;
            Quaternion look = Quaternion.LookRotation(dir);
            float angle = Quaternion.Angle(transform.rotation, look), turn = angularSpeed * Time.deltaTime;
            transform.rotation = angle <= turn ? look : Quaternion.Slerp(transform.rotation, look, turn / angle);
        }

        private void OnDisable()
        {
            ResetPath();
        }
    }
}
