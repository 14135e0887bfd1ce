/*
 * Clears a Text element once its message has stayed the same and non-empty for more than five
 * seconds; any change of text restarts the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageTimer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        oldMessage = newMessage = string.Empty;
        time = 0;
    }

    private string oldMessage;
    private string newMessage;
    private float time;


    void Update()
    {
        newMessage = this.GetComponent<Text>().text;
        if (newMessage != string.Empty)
        {
            // Time only builds up while text is shown, so an empty label never starts the count.
            time += Time.deltaTime;
        }
        if (oldMessage != newMessage)
        {
            time = 0;
            oldMessage = newMessage;
        }
        else if (time > 5)
        {
            // Setting oldMessage as well stops the cleared text from counting as a change on the
            // next frame.
            this.oldMessage = this.GetComponent<Text>().text = string.Empty;
        }
    }

}
