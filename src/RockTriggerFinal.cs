/*
 * Stops a rock from falling past a height that depends on the Elevator's current floor, and
 * damages Spider- or Boss-tagged colliders it enters.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class RockTriggerFinal : MonoBehaviour
{
	/// <summary>
	/// Lowest allowed y for each floor index; getFloor must return 0 to 3 or the lookup throws.
	/// </summary>
	float[] min = new float[] { -10, 85, 185, 255 };
	public AudioSource explosion;

	void Update()
	{
		if (gameObject.transform.position.y < min [GameObject.Find ("Elevator").GetComponent<Elevator> ().getFloor ()]) {
			gameObject.GetComponent<Rigidbody> ().useGravity = false;
			gameObject.GetComponent<Rigidbody> ().velocity = new Vector3(0, 0, 0);
		}

	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Spider")) {
			explosion.PlayOneShot (explosion.clip, 1f);
			other.GetComponentInChildren<ParticleSystem> ().Play ();
			other.GetComponent<SpiderControllerFinal> ().decreaseHealth ();

		} else if (other.gameObject.CompareTag ("Boss")) {
			explosion.PlayOneShot (explosion.clip, 1f);
			other.GetComponent<BossController> ().decreaseHealth ();
		}
	}
}
