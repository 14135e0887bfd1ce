/*
 * On the first Player-tagged entry, runs a coroutine that locks control, swaps to camera2 and
 * types three villain lines with targets 0 to 2. It then sends the villain to target 3. After
 * three seconds it restores control and camera1, hides the villain and activates the spiders.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;

public class Trigger3 : MonoBehaviour
{
	public Camera camera1;
	public Camera camera2;
	public VillainCharacterControlFinal villain;
	public GameObject[] spiders;
	public GameObject dialogueBox;
	public Text dialogue;
	public GameObject player;
	private bool triggered;

	IEnumerator OnTriggerEnter(Collider other)
	{
		if (triggered == false && other.gameObject.CompareTag ("Player")) {
			// Set before the first yield, so entering again during the scene starts no second copy.
			triggered = true;
			// canMove is cleared first and the control component is disabled after 0.1 s; both
			// come back, component first, at the end.
			player.GetComponent<ThirdPersonUserControl> ().canMove = false;
			yield return new WaitForSeconds (0.1f);
			player.GetComponent<ThirdPersonUserControl> ().enabled = false;
			camera1.GetComponent<Camera> ().enabled = false;
			camera2.GetComponent<Camera> ().enabled = true;
			dialogueBox.SetActive (true);
			dialogue.text = string.Empty;
			string message = "...";
			villain.setTarget (0);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			// The two short lines each hold for 3 s; the last holds only 1 s before the box
			// closes.
			yield return new WaitForSeconds (3f);
			dialogue.text = string.Empty;
			message = "...";
			villain.setTarget (1);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (3f);
			dialogue.text = string.Empty;
			message = "You made it? How?! You're supposed to be dead! I've had enough of this. Finish him!";
			villain.setTarget (2);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (1f);
			dialogue.text = string.Empty;
			dialogueBox.SetActive (false);
			villain.setTarget (3);
			// Requires a ThirdPersonCharacter on the villain object for the speed multiplier.
			villain.GetComponent<VillainCharacterControlFinal> ().GetComponent<ThirdPersonCharacter> ().SetSpeedMultiplier (1);
			//wait for monster to appear
			yield return new WaitForSeconds (3);

			player.GetComponent<ThirdPersonUserControl> ().enabled = true;
			player.GetComponent<ThirdPersonUserControl> ().canMove = true;
			camera1.enabled = true;
			camera2.enabled = false;
			villain.gameObject.SetActive (false);

			foreach (GameObject g in spiders) {
				g.SetActive (true);
			}
		}

	}
}
