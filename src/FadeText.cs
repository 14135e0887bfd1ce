/*
 * Fades a Text element's alpha at fadePerSecond per second while it shows anything, then clears
 * the text and restores full opacity for the next message.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    [SerializeField]
    float fadePerSecond = 0.25f;
    // Update is called once per frame
    void Update()
    {
        var col = this.GetComponent<Text>().color;
        if (this.GetComponent<Text>().text != string.Empty)
        {
            if (col.a > 0)
            {
                this.GetComponent<Text>().color = new Color(col.r, col.g, col.b, col.a - (fadePerSecond * Time.deltaTime));
            }
            else
            {
                // With the default of 0.25 per second, a message stays visible for about four
                // seconds.
                this.GetComponent<Text>().text = string.Empty;
                this.GetComponent<Text>().color = new Color(col.r, col.g, col.b, 1);
            }
        }
    }
}
