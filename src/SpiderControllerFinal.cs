/*
 * Drives a spider enemy that follows the player over a NavMeshAgent path and bites on a 1.2 s
 * timer when inside a range scaled by its size. It dies when hits from decreaseHealth use up its
 * health or when it is flipped over. On death it reports to the Elevator's enemyDead and destroys
 * itself, and the animator flags are written every frame.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

[RequireComponent(typeof (NavMeshAgent))]
[RequireComponent(typeof (SpiderCharacter))]

public class SpiderControllerFinal : MonoBehaviour
{
	public Transform player;
	public Text message;

	private bool attack, jump, walk, dead;
	private Animator m_Animator;
	/// <summary>
	/// Inspector value; 0 means unset and becomes 5 in Start.
	/// </summary>
	public int maxHealth;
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

		if (maxHealth != 0) {
			health = maxHealth;
		} else {
			maxHealth = health = 5;
		}


		agent.updateRotation = false;
		agent.updatePosition = true;
		m_Animator = GetComponent<Animator>();
	}

	private void Update()
	{
		// eulerAngles lie in 0 to 360, so a distance from 180 under 90 means tilted past 90
		// degrees; e.g. x = 200 gives 20 and kills the spider.
		if (Math.Abs (180f - transform.eulerAngles.x) < 90 || Math.Abs (180f - transform.eulerAngles.z) < 90) {
			Debug.Log ("x: " + transform.eulerAngles.x + "z: " + transform.eulerAngles.z);
			health = 0; // Flipped spiders can't save you
		}
		if (health > 0) {

			//follow the player
			agent.SetDestination (player.position);
			if (agent.remainingDistance > 0.5) {
				character.Move (agent.desiredVelocity);
				walk = true;
			} else {
				character.Move (Vector3.zero);
				walk = false;
			}

			//attempt to attack the player
			if (agent.remainingDistance > 1 + 3 * transform.localScale.x) {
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
						player.gameObject.GetComponent<ThirdPersonUserControl> ().reset ();
						health = maxHealth;
					}
					time = 0;
				}
			}
		} else {
			attack = false;
			walk = false;
			jump = false;
			dead = true;
			// Needs an active object named Elevator that has an Elevator component.
			GameObject.Find("Elevator").GetComponent<Elevator>().enemyDead();
			Destroy (gameObject);
		}


		// animate spider
		UpdateAnimator();
	}

	private void UpdateAnimator()
	{
		// update the animator parameters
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
