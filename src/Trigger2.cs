/*
 * Runs a one-time villain cutscene as a coroutine the first time a Player-tagged collider enters.
 * Player control and camera1 are off while three lines are typed out with villain targets 0 to 2.
 * The villain then heads to target 3, and three seconds later control returns, the villain is
 * hidden and each object in spiders is activated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;

public class Trigger2 : MonoBehaviour
{
	public Camera camera1;
	public Camera camera2;
	public VillainCharacterControlFinal villain;
	public GameObject[] spiders;
	public GameObject dialogueBox;
	public Text dialogue;
	public GameObject player;
	/// <summary>
	/// Stays true once set, so the scene plays only once per component.
	/// </summary>
	private bool triggered;

	IEnumerator OnTriggerEnter(Collider other)
	{
		if (triggered == false && other.gameObject.CompareTag ("Player")) {
			// Set before the first yield, so entering again during the scene starts no second copy.
			triggered = true;
			player.GetComponent<ThirdPersonUserControl> ().canMove = false;
			yield return new WaitForSeconds (0.1f);
			player.GetComponent<ThirdPersonUserControl> ().enabled = false;
			camera1.GetComponent<Camera> ().enabled = false;
			camera2.GetComponent<Camera> ().enabled = true;
			dialogueBox.SetActive (true);
			dialogue.text = string.Empty;
			string message = "...";
			villain.setTarget (0);
			// The three-character line types in 0.15 s and then holds for 3 s.
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (3f);
			dialogue.text = string.Empty;
			message = "Those stupid spiders can't do anything right. Maybe their offspring can provide a stiffer test for you.";
			villain.setTarget (1);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (3f);
			dialogue.text = string.Empty;
			message = "Good villanous creatures are so hard to find these days.";
			villain.setTarget (2);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			// The last line holds for 4 s, longer than the 3 s after each of the first two.
			yield return new WaitForSeconds (4f);
			dialogue.text = string.Empty;
			dialogueBox.SetActive (false);
			villain.setTarget (3);
			villain.GetComponent<VillainCharacterControlFinal> ().GetComponent<ThirdPersonCharacter> ().SetSpeedMultiplier (1);
			//wait for monster to appear
			yield return new WaitForSeconds (3);

			player.GetComponent<ThirdPersonUserControl> ().enabled = true;
			player.GetComponent<ThirdPersonUserControl> ().canMove = true;
			camera1.enabled = true;
			camera2.enabled = false;
			villain.gameObject.SetActive (false);

			// Each entry of spiders must be set; the loop turns them on in array order.
			foreach (GameObject g in spiders) {
				g.SetActive (true);
			}
		}

	}
}
