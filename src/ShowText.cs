/*
 * Collider callbacks whose bodies are empty, so triggers cause no effect.
 */
using UnityEngine;

public class ShowText : MonoBehaviour
{
	[SerializeField]

	private void OnTriggerEnter(Collider other)
	{
		
	}

	void OnTriggerStay(Collider other)
	{
		
	}

	void onTriggerExit(Collider other)
	{
		
	}

}
