/*
 * Plays a one-time cutscene as a coroutine when a Player-tagged collider first enters. It freezes
 * the player, swaps to camera2 and types three villain lines at one character every 0.05 s, with
 * targets 0, 1 and 2. It then closes the box and sends the villain to target 3. Three seconds
 * later control and camera1 return, the villain is hidden and the listed spiders are activated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;

public class Trigger4 : MonoBehaviour
{
	public Camera camera1;
	public Camera camera2;
	public VillainCharacterControlFinal villain;
	public GameObject[] spiders;
	public GameObject dialogueBox;
	public Text dialogue;
	public GameObject player;
	/// <summary>
	/// Set on the first accepted entry and never cleared, so later entries are ignored.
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
			string message = "I can't believe it. That's the last of my spiders. You've killed them all, you monster.";
			villain.setTarget (0);
			// A 90-character line takes 4.5 s to type before its 3 s hold.
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (3f);
			dialogue.text = string.Empty;
			message = "You've left me no choice. I'll have to take care of you myself.";
			villain.setTarget (1);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (3f);
			dialogue.text = string.Empty;
			message = "Prepare to die.";
			villain.setTarget (2);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (1f);
			dialogue.text = string.Empty;
			dialogueBox.SetActive (false);
			villain.setTarget (3);
			// The villain object must carry a ThirdPersonCharacter; otherwise the call throws and
			// the rest of the scene does not run.
			villain.GetComponent<VillainCharacterControlFinal> ().GetComponent<ThirdPersonCharacter> ().SetSpeedMultiplier (1);
			//wait for monster to appear
			yield return new WaitForSeconds (3);

			player.GetComponent<ThirdPersonUserControl> ().enabled = true;
			player.GetComponent<ThirdPersonUserControl> ().canMove = true;
			camera1.enabled = true;
			camera2.enabled = false;
			villain.gameObject.SetActive (false);

			// Each spiders entry must be assigned, because a null entry would stop the loop before
			// the later spiders appear.
			foreach (GameObject g in spiders) {
				g.SetActive (true);
			}
		}
	}
}
