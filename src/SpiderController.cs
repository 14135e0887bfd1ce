/*
 * Drives a spider enemy that follows the player over a NavMeshAgent path, bites when close and
 * dies after five hits from decreaseHealth. Each frame Update moves it, times its attacks, then
 * writes four flags to the Animator; at zero health it opens the door's animator and destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

[RequireComponent(typeof (NavMeshAgent))]
[RequireComponent(typeof (SpiderCharacter))]

public class SpiderController : MonoBehaviour
{
	public Transform player;
	public GameObject door;
	public Text message;

	private bool attack, jump, walk, dead;
	private Animator m_Animator;
	private int health;

	private float time;

	public NavMeshAgent agent { get; private set; }
	public SpiderCharacter character { get; private set; }

	private void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		character = GetComponent<SpiderCharacter>();

		attack = false;
		jump = false;
		walk = false;
		dead = false;

		health = 5;

		agent.updateRotation = false;
		agent.updatePosition = true;
		m_Animator = GetComponent<Animator>();
	}

	private void Update()
	{
		if (health > 0) {
			//calculate movement
			agent.SetDestination (player.position);
			if (agent.remainingDistance > 0.5) {
				character.Move (agent.desiredVelocity);
				walk = true;
			} else {
				character.Move (Vector3.zero);
				walk = false;
			}

			//calculate attack
			if (agent.remainingDistance > 4) {
				// Beyond 4 units the bite timer resets, so a hit needs 1.2 s spent without a break
				// inside that range.
				time = 0;
				attack = false;
			} else {
				//get time since last attack
				time += Time.deltaTime;
				attack = true;
				if (time > 1.2) {
					message.text = "Ouch!";
					bool is_dead = player.gameObject.GetComponent<ThirdPersonUserControl> ().decreaseHealth ();
					if (is_dead) {
						// When a bite kills the player, the player is reset and this spider heals
						// back to 5.
						player.gameObject.GetComponent<ThirdPersonUserControl> ().reset ();
						health = 5;
					}
					time = 0;
				}
			}
		} else {
			attack = false;
			walk = false;
			jump = false;
			dead = true;
			door.GetComponent<Animator> ().SetBool ("open", true);
			// Destroy is deferred, so UpdateAnimator below still runs this frame.
			Destroy (gameObject);
		}


		// Animate
		UpdateAnimator();
	}

	private void UpdateAnimator()
	{
		// Update the animator parameters
		m_Animator.SetBool("attack", attack);
		m_Animator.SetBool("walk", walk);
		m_Animator.SetBool("jump", jump);
		m_Animator.SetBool("dead", dead);

	}

	public void decreaseHealth()
	{
		health--;
	}
}
