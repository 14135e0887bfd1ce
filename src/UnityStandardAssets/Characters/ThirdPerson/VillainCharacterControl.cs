/*
 * Walks a NavMesh character to one of eight inspector-assigned waypoints, picked by index through
 * setTarget. Each frame, Update sends the selected waypoint to the agent as its destination. It
 * then passes the agent's desired velocity to ThirdPersonCharacter.Move until the agent is within
 * stopping distance, and after that passes a zero vector so the character stands still. An index
 * outside 0 to 7, including the starting -1, sends no new destination.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (UnityEngine.AI.NavMeshAgent))]
    [RequireComponent(typeof (ThirdPersonCharacter))]
    public class VillainCharacterControl : MonoBehaviour
    {
        public UnityEngine.AI.NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding
        public ThirdPersonCharacter character { get; private set; } // the character we are controlling
        public Transform target1;
        public Transform target2;
        public Transform target3;
        public Transform target4;
        public Transform target5;
        public Transform target6;
        public Transform target7;
        public Transform target8;
        /// <summary>
        /// Zero-based: index n selects target(n+1), so setTarget(0) means target1.
        /// </summary>
        private int targetIndex;


        private void Start()
        {
            // get the components on the object we need ( should not be null due to require component so no need to check )
            agent = GetComponentInChildren<UnityEngine.AI.NavMeshAgent>();
            character = GetComponent<ThirdPersonCharacter>();

            // -1 matches no branch in Update, so no destination is sent until setTarget is called.
            // Because this assignment runs in Start, any index set before Start is overwritten.
            targetIndex = -1;

            // The agent still moves the transform itself but does not set its rotation.
            agent.updateRotation = false;
            agent.updatePosition = true;
        }


        private void Update()
        {
            if (targetIndex == 0)
            {
                // The destination is sent again every frame, so a waypoint that moves is followed.
                agent.SetDestination(target1.position);
            }
            else if (targetIndex == 1)
            {
                agent.SetDestination(target2.position);
            }
            else if (targetIndex == 2)
            {
                agent.SetDestination(target3.position);
            }
            else if (targetIndex == 3)
            {
                agent.SetDestination(target4.position);
            }
            else if (targetIndex == 4)
            {
                agent.SetDestination(target5.position);
            }
            else if (targetIndex == 5)
            {
                agent.SetDestination(target6.position);
            }
            else if (targetIndex == 6)
            {
                agent.SetDestination(target7.position);
            }
            else if (targetIndex == 7)
            {
                agent.SetDestination(target8.position);
            }

            if (agent.remainingDistance > agent.stoppingDistance)
            {
                character.Move(agent.desiredVelocity, false, false, true);
            }
            else
            {
                character.Move(Vector3.zero, false, false, true);
            }
        }
        public void setTarget(int target)
        {
            targetIndex = target;
        }
    }
}
