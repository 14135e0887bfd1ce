/*
 * Returns a rock that falls below y = -10 to a fixed point, and a Spider-tagged collider it enters
 * loses one health, with a sound and a particle burst.
 */
using UnityEngine;

public class RockTrigger : MonoBehaviour
{
	public AudioSource explosion;

	void Update()
	{
		if (gameObject.transform.position.y < -10) {
			// Gravity stays off after the move, so the rock rests where it is placed.
			gameObject.GetComponent<Rigidbody> ().useGravity = false;
			gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			gameObject.transform.position = new Vector3 (57, 30, -15.43f);
		}

	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Spider")) {
			explosion.PlayOneShot (explosion.clip, 1f);
			other.GetComponentInChildren<ParticleSystem> ().Play ();
			other.GetComponent<SpiderController> ().decreaseHealth ();

		}
	}
}
