/*
 * Runs the help panel. It hides the panel at start and wires each control button to a handler that
 * writes a one-line explanation of that control into the shared helpOutput text. The back button
 * swaps back to mainMenu. Nothing here ever sets helpMenu active again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HelpMenuScript : MonoBehaviour
{
    /// <summary>
    /// The attribute applies only to helpMenu; the other public fields are serialized anyway
    /// because they are public.
    /// </summary>
    [SerializeField]
    public GameObject helpMenu;
    public GameObject mainMenu;
    /// <summary>
    /// Shared output: every control handler overwrites it, so only the explanation for the last
    /// button clicked is shown.
    /// </summary>
    public Text helpOutput;
    public Button backButton;
    public Button upButton;
    public Button downButton;
    public Button leftButton;
    public Button rightButton;
    public Button actionButton;
    public Button crouchButton;
    public Button walkButton;
    public Button jumpButton;
    public Button pauseButton;
    public Button mouseButton;





    // Start is called before the first frame update
    void Start()
    {
        // The panel is hidden on entry, so it shows only when other code activates it.
        helpMenu.SetActive(false);

        // Each listener is added once, here; AddListener keeps any listeners already on the
        // button.
        Button backBtn = backButton.GetComponent<Button>();
        backBtn.onClick.AddListener(backButtonClick);

        Button upBtn = upButton.GetComponent<Button>();
        upBtn.onClick.AddListener(upButtonClick);

        Button downBtn = downButton.GetComponent<Button>();
        downBtn.onClick.AddListener(downButtonClick);

        Button leftBtn = leftButton.GetComponent<Button>();
        leftBtn.onClick.AddListener(leftButtonClick);

        Button rightBtn = rightButton.GetComponent<Button>();
        rightBtn.onClick.AddListener(rightButtonClick);

        Button actionBtn = actionButton.GetComponent<Button>();
        actionBtn.onClick.AddListener(actionButtonClick);

        Button crouchBtn = crouchButton.GetComponent<Button>();
        crouchBtn.onClick.AddListener(crouchButtonClick);

        Button walkBtn = walkButton.GetComponent<Button>();
        walkBtn.onClick.AddListener(walkButtonClick);

        Button jumpBtn = jumpButton.GetComponent<Button>();
        jumpBtn.onClick.AddListener(jumpButtonClick);

        Button pauseBtn = pauseButton.GetComponent<Button>();
        pauseBtn.onClick.AddListener(pauseButtonClick);

        Button mouseBtn = mouseButton.GetComponent<Button>();
        mouseBtn.onClick.AddListener(mouseButtonClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reverses opening help: the main menu is shown and the help panel hidden.
    /// </summary>
    void backButtonClick()
    {
        mainMenu.SetActive(true);
        helpMenu.SetActive(false);
    }

    void upButtonClick()
    {
        helpOutput.text = "Move character up.";
    }
    void downButtonClick()
    {
        helpOutput.text = "Move character down.";
    }
    void leftButtonClick()
    {
        helpOutput.text = "Move character left.";
    }
    void rightButtonClick()
    {
        helpOutput.text = "Move character right.";
    }
    void actionButtonClick()
    {
        helpOutput.text = "Action button. Use this to pickup or interact with objects.";
    }
    void crouchButtonClick()
    {
        helpOutput.text = "Hold to crouch.";
    }
    void walkButtonClick()
    {
        helpOutput.text = "Hold to walk. This will slow down the character.";
    }
    void jumpButtonClick()
    {
        // The newline puts the note on its own line in helpOutput.
        helpOutput.text = "Press to jump. \nNote: Character must have momentum to jump forward.";
    }
    void pauseButtonClick()
    {
        helpOutput.text = "Pause game and bring up the menu. Also is used to exit the menu.";
    }
    void mouseButtonClick()
    {
        helpOutput.text = "Move the mouse to control the camera angle.";
    }
}
