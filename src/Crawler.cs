/*
 * Builds a three-column scrolling credits screen and returns to the title scene when it ends.
 * Start fills the left column with headings and item names, the right column with the matching
 * names line for line, and the centre column with a title, a long blank gap and a closing message.
 * Update then moves all three text elements upward by the same amount every frame, so their lines
 * stay aligned. It loads the Title scene once the centre column passes a fixed height.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Crawler : MonoBehaviour
{
    /// <summary>
    /// Upward scroll rate in world units per second; Update multiplies it by Time.deltaTime, so the
    /// rate does not depend on frame rate.
    /// </summary>
    private float speed;

    public Text creditsL;
    public Text creditsR;
    public Text creditsC;

    // Start is called before the first frame update
    void Start()
    {
        // At 40, each column rises 40 units per second, for example 0.4 units in a 10 ms frame.
        speed = 40;

        creditsL.text = "\n\n\n\nStaff Credits\n\n";

        // Each role heading takes two lines, matching the two names the right column prints for
        // it.
        creditsL.text += "Executive Producers\n\n";
        creditsL.text += "Programming Leads\n\n";
        creditsL.text += "Story Design\n\n";
        creditsL.text += "Game Design\n\n";
        creditsL.text += "Character Design\n\n";
        // Single-line role, paired with one name in the right column.
        creditsL.text += "Dungeon Lead\n";
        creditsL.text += "Overworld Lead\n\n\n";
        // Each asset pack name below takes exactly one line and lines up with one creator in the
        // right column; both lists hold 32 entries.
        creditsL.text += "Asset Packs\n\n";
        creditsL.text += "10 Low-Poly Medieval Models\n";
        creditsL.text += "Hand Painted RPG Basic Weapon Pack with Icons\n";
        creditsL.text += "Butterfly (Animated)\n";
        creditsL.text += "Speedball Player\n";
        creditsL.text += "Chess Board Textures\n";
        creditsL.text += "CorcraProps Furniture Light\n";
        creditsL.text += "Decrepit Dungeon Lite\n";
        creditsL.text += "Unity Particle Pack\n";
        creditsL.text += "Free Medieval Weapons\n";
        creditsL.text += "FREE Cartoon Halloween Pack\n";
        creditsL.text += "Autumn Mountain\n";
        creditsL.text += "Greatsword of Frozen Night\n";
        creditsL.text += "Horse Statue\n";
        creditsL.text += "Japanese Street Lamp\n";
        creditsL.text += "Low Poly Weapons\n";
        creditsL.text += "Monster\n";
        creditsL.text += "MCS Male\n";
        creditsL.text += "Lost Tomes - Batched Fantasy/RPG Books\n";
        creditsL.text += "Animated Spider\n";
        creditsL.text += "Free Demo Rock\n";
        creditsL.text += "Sculptures\n";
        creditsL.text += "Skull Shield\n";
        creditsL.text += "Sky FX Pack\n";
        creditsL.text += "Hand Painted Nature Kit LITE\n";
        creditsL.text += "Stone Floor Texture\n";
        creditsL.text += "Stylized Crystal\n";
        creditsL.text += "Free! - Tavern Package\n";
        creditsL.text += "Time of Day System Free\n";
        creditsL.text += "Treasure Chest Pack 22+1\n";
        creditsL.text += "Traditional Water Well\n";
        creditsL.text += "Western Audio & Music\n";
        creditsL.text += "Unity Standard Assets\n\n\n";
        creditsL.text += "Music\n\n";
        creditsL.text += "\"City of Dread\"\n";
        // The extra newline here pairs with the two-line entry for the second music credit in the
        // right column.
        creditsL.text += "\"Into Battle\"\n\n";
        creditsL.text += "\"Heaven Sings\"\n";
        creditsL.text += "\"Lonely Landscape\"\n";
        creditsL.text += "\"Menu_Titles 02\"\n";
        creditsL.text += "\"Heroic Minority\"\n";


        // Six blank lines skip the left column's heading block, so the first name sits beside
        // "Executive Producers".
        creditsR.text = "\n\n\n\n\n\n";

        // Two names per role heading, one for each of the heading's two lines.
        creditsR.text += "Sam Porter\nAlex Morgan\n";
        creditsR.text += "Sam Porter\nAlex Morgan\n";
        creditsR.text += "Sam Porter\nAlex Morgan\n";
        creditsR.text += "Sam Porter\nAlex Morgan\n";
        creditsR.text += "Sam Porter\nAlex Morgan\n";
        creditsR.text += "Sam Porter\n";
        creditsR.text += "Alex Morgan\n\n\n";

        // These blank lines line up with the "Asset Packs" heading and the gap after it.
        creditsR.text += "\n\n";
        creditsR.text += "Chris Lane\n";
        creditsR.text += "Dana Fields\n";
        creditsR.text += "INNOWELL GmbH\n";
        creditsR.text += "Character Ink\n";
        creditsR.text += "ClayManStudio\n";
        creditsR.text += "Corcra Studio\n";
        creditsR.text += "Prodigious Creations\n";
        creditsR.text += "Unity Technologies\n";
        creditsR.text += "Gnarly Potato\n";
        creditsR.text += "Erin Brooks\n";
        creditsR.text += "GameWarming\n";
        creditsR.text += "ZugZug Art\n";
        creditsR.text += "ModelerOne\n";
        creditsR.text += "ModelerTwo\n";
        creditsR.text += "SICS Games\n";
        creditsR.text += "ModelerThree\n";
        creditsR.text += "Morph 3D\n";
        creditsR.text += "Jordan Reed\n";
        creditsR.text += "[prism bucket]\n";
        creditsR.text += "ModelerFour\n";
        creditsR.text += "VIS Games\n";
        creditsR.text += "Vitar publishing\n";
        creditsR.text += "Unity Technologies\n";
        creditsR.text += "ModelerFive\n";
        creditsR.text += "ZugZug Art\n";
        creditsR.text += "LowlyPoly\n";
        creditsR.text += "Sun Suite\n";
        creditsR.text += "B.D\n";
        creditsR.text += "Wizapply\n";
        creditsR.text += "ModelerSix\n";
        creditsR.text += "Taylor Quinn\n";
        creditsR.text += "Unity Technologies\n\n\n";
        // These blank lines line up with the "Music" heading and the gap after it.
        creditsR.text += "\n\n";
        creditsR.text += "Morgan Hale\n";
        creditsR.text += "Morgan Hale\nsoundlibrary.example\n";
        creditsR.text += "Riley Stone\n";
        creditsR.text += "ComposerOne\n";
        creditsR.text += "Casey Rowe\n";
        creditsR.text += "Jamie Cole\n";

        // Appends to whatever text the element already holds in the scene rather than replacing
        // it.
        creditsC.text += "Credits\n";

        // The 56 blank lines separate the header from the closing message, so "Thanks for
        // playing!" scrolls into view well after the header.
        for (int i = 0; i < 56; i++)
        {
            creditsC.text += "\n";
        }

        creditsC.text += "Thanks for playing!\n";
    }

    // Update is called once per frame
    void Update()
    {
        // Each column's y grows by deltaTime * speed while x and z stay the same, so all three
        // move in lockstep.
        creditsL.rectTransform.position = new Vector3(creditsL.rectTransform.position.x, creditsL.rectTransform.position.y + Time.deltaTime * speed, creditsL.rectTransform.position.z);
        creditsR.rectTransform.position = new Vector3(creditsR.rectTransform.position.x, creditsR.rectTransform.position.y + Time.deltaTime * speed, creditsR.rectTransform.position.z);
        creditsC.rectTransform.position = new Vector3(creditsC.rectTransform.position.x, creditsC.rectTransform.position.y + Time.deltaTime * speed, creditsC.rectTransform.position.z);

        // Only the centre column is tested, and the load fires on the first frame its y exceeds
        // 2600, so raising speed shortens the whole run.
        if (creditsC.rectTransform.position.y > 2600)
        {
            SceneManager.LoadScene("Title");
        }
    }
}
