using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class CollectKeys : MonoBehaviour {

	public Text message;

	void OnTriggerEnter(Collider other)
	{
		// Found by name on every trigger, so the scene needs an object called
		// ThirdPersonController with a ThirdPersonUserControl.
		GameObject go = GameObject.Find("ThirdPersonController");
		go.GetComponent<ThirdPersonUserControl>().canMove = false;

		if (other.gameObject.CompareTag("Player"))
		{
			gameObject.SetActive(false);
			DisplayText();
		}

		// The keys' own object may now be inactive, which would stop a coroutine of theirs, so
		// the hero's control runs the wait.
		go.GetComponent<ThirdPersonUserControl>().StartCoroutine(Release(go));
	}

	IEnumerator Release(GameObject go)
	{
		yield return new WaitForSeconds(0.1f);
		go.GetComponent<ThirdPersonUserControl>().enabled = false;
		yield return new WaitForSeconds(5);
		go.GetComponent<ThirdPersonUserControl>().enabled = true;
		go.GetComponent<ThirdPersonUserControl>()
		            .canMove = true;
	}

	void DisplayText()
	{
		message.text = "You found some keys!";
	}
}
