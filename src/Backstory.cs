using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;

public class Backstory : MonoBehaviour {

	public Text dialogue;
	public GameObject loadingCanvas;

	// Use this for initialization
	IEnumerator Start () {
		// Hide loading canvas.
		loadingCanvas.SetActive(false);

		// The message to be typed out.
		dialogue.text = string.Empty;
		string message = "You have never forgotten that day, exactly one year ago. You used to have a family and friends, but he has taken them all away. They are likely dead. You have rotted away in this cell for a year.";

		// Each message types at 0.06 seconds per character, so 180 characters take about 10.8
		// seconds, followed by a 3 second pause.
		foreach (char c in message)
		{
			// By adding each character together one by one, but waiting 0.06 seconds inbetween each character,
			// It looks like a typewriter is adding each character.
			dialogue.text += c;
			yield return new WaitForSeconds(0.06f);  // Note WaitForSeconds() values must be float!
		}

		yield return new WaitForSeconds(3f);

		// Clear message.
		dialogue.text = string.Empty;
		message = "The guard comes to deliver your breakfast. Instead of the usual sandwich, there lies a note. It simply reads, 'your brother is alive'. You know that you must escape.";
		
		foreach (char c in message) 
		{
			dialogue.text += c;
			yield return new WaitForSeconds(0.06f);
		}

		yield return new WaitForSeconds(3f);

		// Clearn message.
		dialogue.text = string.Empty;
		message = "You did not hear the familiar latch of the door as the guard walked away. Is this a trap? A careless mistake? An inside job? Regardless, it was undoubtedly one thing: an opportunity...";
		
		foreach (char c in message) 
		{
			dialogue.text += c;
			yield return new WaitForSeconds(0.06f);
		}

		yield return new WaitForSeconds(3f);

		// Clear message.
		dialogue.text = string.Empty;

		// Load level.
		loadingCanvas.SetActive(true);
		// The scene name must match a scene added to the build settings.
		SceneManager.LoadScene("Garnono");
	}
}
