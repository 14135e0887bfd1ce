/*
 * Runs a cutscene as soon as the component starts, since Start is a coroutine here and runs once,
 * with no trigger or flag. It locks the player, switches to camera2, types three villain lines
 * with targets 0 to 2, then sends the villain to target 3. After a three second wait it restores
 * control and camera1, hides the villain and activates every object in spiders.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;

public class Trigger1 : MonoBehaviour
{
	public Camera camera1;
	public Camera camera2;
	public VillainCharacterControlFinal villain;
	public GameObject[] spiders;
	public GameObject dialogueBox;
	public Text dialogue;
	public GameObject player;

	// Use this for initialization
	IEnumerator Start ()
	{
		// Control is removed in two steps, canMove first and the component after 0.1 s, and
		// restored in reverse order at the end.
		player.GetComponent<ThirdPersonUserControl> ().canMove = false;
		yield return new WaitForSeconds (0.1f);
		player.GetComponent<ThirdPersonUserControl> ().enabled = false;
		camera1.GetComponent<Camera> ().enabled = false;
		camera2.GetComponent<Camera> ().enabled = true;
		dialogueBox.SetActive (true);
		dialogue.text = string.Empty;
		string message = "Congratulations on making it this far. You've shown more resilience than I would have given you credit for. Unfortunately for you, I cannot let you interfere any longer.";
		villain.setTarget (0);
		// Each character waits 0.05 s; a 160-character line takes 8 s, then holds for 2 s before
		// clearing.
		foreach (char c in message) {
			dialogue.text += c;
			yield return new WaitForSeconds (0.05F);
		}
		yield return new WaitForSeconds (2f);
		dialogue.text = string.Empty;
		message = "You may have succeeded in escaping from my dungeon, but you are on my home turf now. No one sets foot in this tower without my permission and lives.";
		villain.setTarget (1);
		foreach (char c in message) {
			dialogue.text += c;
			yield return new WaitForSeconds (0.05F);
		}
		yield return new WaitForSeconds (2f);
		dialogue.text = string.Empty;
		message = "You actually fought valiently last time. I cannot take such a chance again. That coddled spider was the weakling of the cluster. Her siblings are much more capable.";
		villain.setTarget (2);
		foreach (char c in message) {
			dialogue.text += c;
			yield return new WaitForSeconds (0.05F);
		}
		yield return new WaitForSeconds (2f);
		dialogue.text = string.Empty;
		dialogueBox.SetActive (false);
		villain.setTarget (3);
		// The villain object must also carry a ThirdPersonCharacter.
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
