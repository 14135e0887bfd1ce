/*
 * Drives a boss that chases the player over the nav mesh and blasts them when they linger inside
 * its trigger. Update steers toward the player while health is above zero. At zero it opens the
 * door, calls prisoner.setTarget(1) and destroys itself. Each call to decreaseHealth takes one of
 * the 10 hits.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (NavMeshAgent))]
    [RequireComponent(typeof (ThirdPersonCharacter))]
    public class BossController : MonoBehaviour
    {
        public Transform player;
        public Text message;

		bool inTrigger;
		int health;

		public AudioSource explosion;
		public GameObject door;
		public VillainCharacterControlFinal prisoner;

        public NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding
        public ThirdPersonCharacter character { get; private set; } // the character we are controlling

		
        private void Start()
        {
            // get the components on the object we need ( should not be null due to require component so no need to check )
            agent = GetComponentInChildren<NavMeshAgent>();
            character = GetComponent<ThirdPersonCharacter>();

            // The agent plans the path and moves the position, while ThirdPersonCharacter.Move
            // turns the body.
            agent.updateRotation = false;
            agent.updatePosition = true;
			
			// Set others verticals.
			resetSpeed();
			inTrigger = false;
			health = 10; // hits left
			prisoner.setTarget(0); // kill him!
        }
		
		
        private void Update()
        {
			if (health > 0)
			{
				agent.SetDestination(player.position);

            	// Within stopping distance, a zero move makes the boss stand still.
            	if (agent.remainingDistance > agent.stoppingDistance)
                	character.Move(agent.desiredVelocity, false, false, true);
				else
                	character.Move(Vector3.zero, false, false, true);
			}
			else
			{
				// Open door.
				door.GetComponent<Animator>().SetBool("open",true);
				prisoner.setTarget(1);
				Destroy(gameObject);    // Kill him!
			}
        }
		
		IEnumerator OnTriggerStay(Collider other)
		{
			// OnTriggerStay runs every physics step, so inTrigger stops a second attack from
			// starting before this one ends.
			if (other.gameObject.CompareTag("Player")&&!inTrigger)
			{
				inTrigger = true;

				// The boss stays frozen through the 3 second taunt and the 1 second pause after
				// the blast.
				character.SetSpeedMultiplier(0);
				message.text = "Feel the wrath of my fire!";
				yield return new WaitForSeconds(3);
				
				message.text = string.Empty;
				GetComponentInChildren<ParticleSystem>().Play();
				explosion.PlayOneShot(explosion.clip);
				
				// Check for if player in blast range.
				if (Math.Sqrt(Math.Pow(player.transform.position.x - this.transform.position.x,2)
						+ Math.Pow(player.transform.position.y - this.transform.position.y,2)
						+ Math.Pow(player.transform.position.z - this.transform.position.z,2)) < 10.0)
				{
					message.text = "Ouch!";
					if (player.gameObject.GetComponent<ThirdPersonUserControl>().decreaseHealth())
					{
						player.gameObject.GetComponent<ThirdPersonUserControl>().reset();
						// If the player's decreaseHealth returns true, the player is reset and the
						// fight restarts with the boss back at 10 hits.
						health = 10;
					}
					
				}
				
				yield return new WaitForSeconds(1);
				resetSpeed();
				inTrigger = false;
			}
		}
		
		public void resetSpeed()
		{
			character.SetSpeedMultiplier(1);
		}
		
		public void decreaseHealth()
		{
			health--;
		}
    }
}
