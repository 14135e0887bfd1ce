/*
 * Plays a one-time ending cutscene when the player walks into this trigger. It freezes the
 * player's controls, switches from camera1 to camera2, and types three lines into the dialogue box
 * letter by letter, sending the prisoner to a new waypoint through setTarget before each line. The
 * third line depends on the player's gold from getMoney. After the box closes, the prisoner gets
 * one more waypoint and the credits scene loads five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using UnityStandardAssets.Characters.ThirdPerson;

public class Trigger5 : MonoBehaviour
{
    public Camera camera1;
    public Camera camera2;
    public VillainCharacterControlFinal prisoner;
    public GameObject dialogueBox;
    public Text dialogue;
    public GameObject player;
    /// <summary>
    /// Set on the first player entry, so the cutscene does not restart if the player or another
    /// tagged collider enters again while it runs.
    /// </summary>
    private bool triggered;


    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so the yields below spread the
    /// cutscene over several seconds of play.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider other)
    {
        if (!triggered && other.gameObject.CompareTag("Player"))
        {
            triggered = true;
            player.GetComponent<ThirdPersonUserControl>().canMove = false;
            yield return new WaitForSeconds(0.1f);
            player.GetComponent<ThirdPersonUserControl>().enabled = false;

            camera1.GetComponent<Camera>().enabled = false;
            camera2.GetComponent<Camera>().enabled = true;

            dialogueBox.SetActive(true);

            dialogue.text = string.Empty;
            string message = "You found me! I thought I was going to die up here. Nice to see you again, brother!";
            prisoner.setTarget(2);
            // Each character is appended and then waits 0.05 s, so an 80-character line takes
            // about 4 seconds to appear.
            foreach (char character in message)
            {
                dialogue.text += character;
                yield return new WaitForSeconds(0.05f);
            }
            yield return new WaitForSeconds(3);
            dialogue.text = string.Empty;
            message = "I've heard that there is nobody left from our old village. I guess we'll have to move out of this valley. How much gold do you have? Maybe we can afford a nice place in Vrodesburg.";
            prisoner.setTarget(3);
            foreach (char character in message)
            {
                dialogue.text += character;
                yield return new WaitForSeconds(0.05f);
            }
            yield return new WaitForSeconds(3);
            dialogue.text = string.Empty;
            int money = player.GetComponent<ThirdPersonUserControl>().getMoney();
            // The test is strictly greater than, so exactly 1000 gold still gets the second
            // message.
            if (money > 1000)
            {
                message = "You have " + money.ToString() + " gold pieces! That's great! We can afford a nice house with that.";
            }
            else
            {
                message = "You have only " + money.ToString() + " gold pieces?! What have you been doing all this time?! We'll never find a house with that piddly amount of gold. Way to go.";
            }
            prisoner.setTarget(4);
            foreach (char character in message)
            {
                dialogue.text += character;
                yield return new WaitForSeconds(0.05f);
            }
            yield return new WaitForSeconds(3);
            dialogue.text = string.Empty;
            dialogueBox.SetActive(false);
            prisoner.setTarget(1);
            yield return new WaitForSeconds(5);
            SceneManager.LoadScene("Final Credits");
        }
    }
}
