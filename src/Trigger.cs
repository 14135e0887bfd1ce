/*
 * Plays a one-time boss cutscene the first time a Player-tagged collider enters. The music
 * switches, player control and the main camera are turned off, and four villain lines are typed
 * into the dialogue box one character at a time. Before each line the villain gets a target index
 * 0 to 3, then 4 after the last. After a five second pause, control and camera1 come back, the
 * villain is hidden and the spider is activated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;

public class Trigger : MonoBehaviour
{
	/// <summary>
	/// camera1 is off and camera2 on for the length of the scene.
	/// </summary>
	public Camera camera1;
	public Camera camera2;
	public VillainCharacterControl villain;
	public GameObject spider;
	public GameObject dialogueBox;
	public Text dialogue;
	public GameObject door;
	public AudioSource bgMusic;
	public AudioSource bossMusic;
	private bool triggered;

	/// <summary>
	/// A trigger message declared as a coroutine runs the whole cutscene over time.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other)
	{
		if (triggered == false && other.gameObject.CompareTag ("Player")) {
			// Set before the first yield, so entering again during the scene starts no second copy.
			triggered = true;
			bgMusic.Stop ();
			bossMusic.Play ();
			GameObject go = other.gameObject;
			// Movement is stopped first and the control component is disabled only after a 0.1 s
			// wait; the end of the scene undoes both in reverse order.
			go.GetComponent<ThirdPersonUserControl> ().canMove = false;
			yield return new WaitForSeconds (0.1f);
			go.GetComponent<ThirdPersonUserControl> ().enabled = false;
			camera1.GetComponent<Camera> ().enabled = false;
			camera2.GetComponent<Camera> ().enabled = true;
			dialogueBox.SetActive (true);
			dialogue.text = string.Empty;
			string message = "I see you finally made it. I have been waiting for you for quite some time. I never expected that cell to hold you as long as it did. I may have overestimated you.";
			villain.setTarget (0);
			// Typing takes 0.05 s per character, so a 100-character line shows in 5 s, followed by
			// a 2 s hold.
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (2f);
			dialogue.text = string.Empty;
			message = "Not that any of it matters now. I have taken everything you love, everything you ever cared for. Even if you did escape, where would you go?";
			villain.setTarget (1);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (2f);
			dialogue.text = string.Empty;
			message = "Not that I am going to let you go. No, I think you would make an excellent dinner for my friend here. I had hoped you could have put up a fight, but alas.";
			villain.setTarget (2);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (2f);
			dialogue.text = string.Empty;
			message = "I'll leave you two to it. I have much more important matters to attend to.";
			villain.setTarget (3);
			foreach (char c in message) {
				dialogue.text += c;
				yield return new WaitForSeconds (0.05F);
			}
			yield return new WaitForSeconds (2f);
			dialogue.text = string.Empty;
			dialogueBox.SetActive (false);
			villain.setTarget (4);
			// Requires a ThirdPersonCharacter on the villain's object.
			villain.GetComponent<VillainCharacterControl> ().GetComponent<ThirdPersonCharacter> ().SetSpeedMultiplier (1);
			//wait for monster to appear
			yield return new WaitForSeconds (5);

			go.GetComponent<ThirdPersonUserControl> ().enabled = true;
			go.GetComponent<ThirdPersonUserControl> ().canMove = true;
			camera1.enabled = true;
			camera2.enabled = false;
			villain.gameObject.SetActive (false);

			spider.SetActive (true);
		}
			
	}
}
