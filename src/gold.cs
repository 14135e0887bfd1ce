/*
 * Survives scene loads. On each frame where a Player object with ThirdPersonUserControl exists, it
 * sets its own x position to that player's gold count.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;


public class gold : MonoBehaviour {

	private void Awake()
    	{
        	DontDestroyOnLoad(this);
    	}
	void Update () 
	{
        	if(GameObject.Find("Player") != null && GameObject.Find("Player").GetComponent<ThirdPersonUserControl>() != null) {
                gameObject.transform.position = new Vector3(GameObject.Find("Player").GetComponent<ThirdPersonUserControl>().getMoney(), 0);
        	}
	}
}
