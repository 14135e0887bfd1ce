using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (UnityEngine.AI.NavMeshAgent))]
    [RequireComponent(typeof (ThirdPersonCharacter))]
    public class VillainCharacterControlFinal : MonoBehaviour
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
        // -1 matches no branch, so the prisoner waits in place until the boss or the ending sends
        // a waypoint index. Set here, not in Start, so an index sent before his Start runs stays.
        private int targetIndex = -1;

        private void Start()
        {
            // get the components on the object we need ( should not be null due to require component so no need to check )
            agent = GetComponentInChildren<UnityEngine.AI.NavMeshAgent>();
            character = GetComponent<ThirdPersonCharacter>();

            // The agent only plans the path; ThirdPersonCharacter.Move does the turning and
            // animation.
            agent.updateRotation = false;
            agent.updatePosition = true;
        }


        private void Update()
        {
            // The destination is refreshed every frame; indexes outside 0 to 7 keep the previous
            // one.
            if (targetIndex == 0)
            {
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

            // Zero velocity once inside the stopping distance keeps the character from jittering
            // at the waypoint.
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
