using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class CollectKeys : MonoBehaviour {

	public Text message;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			// Found by name, so the scene needs an object called
			// ThirdPersonController with a ThirdPersonUserControl.
			GameObject go = GameObject.Find("ThirdPersonController");
			go.GetComponent<ThirdPersonUserControl>().canMove = false;

			gameObject.SetActive(false);
			DisplayText();

			// The keys' own object is now inactive, which would stop a coroutine of theirs, so
			// the hero's control runs the wait.
			go.GetComponent<ThirdPersonUserControl>().StartCoroutine(Release(go));
		}
	}

	IEnumerator Release(GameObject go)
	{
		yield return new WaitForSeconds(0.1f);
		go.GetComponent<ThirdPersonUserControl>().enabled = false;
		yield return new WaitForSeconds(5);
		go.GetComponent<ThirdPersonUserControl>().enabled = true;
		go.GetComponent<ThirdPersonUserControl>().canMove = true;
	}

	void DisplayText()
	{
		message.text = "You found some keys!";
	}
}
