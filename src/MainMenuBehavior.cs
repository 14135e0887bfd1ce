/*
 * Controls the title menu. On entry it restores normal time and a free cursor, then routes the
 * four buttons to the intro scene, the help panel, the credits scene or quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuBehavior : MonoBehaviour
{
    [SerializeField]
    public GameObject mainMenu;
    public GameObject helpMenu;
    public Button startButton;
    public Button helpButton;
    public Button creditsButton;
    public Button quitButton;

    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale persists across scene loads and the pause menu sets it to 0, so it is
        // reset here.
        UnityEngine.Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        Button startBtn = startButton.GetComponent<Button>();
        startBtn.onClick.AddListener(startButtonClick);

        Button helpBtn = helpButton.GetComponent<Button>();
        helpBtn.onClick.AddListener(helpButtonClick);

        Button creditsBtn = creditsButton.GetComponent<Button>();
        creditsBtn.onClick.AddListener(creditsButtonClick);

        Button quitBtn = quitButton.GetComponent<Button>();
        quitBtn.onClick.AddListener(quitButtonClick);

    }

    // Update is called once per frame
    void Update()
    {

    }
    void startButtonClick()
    {
        // Locks and hides the cursor before loading, so gameplay starts with mouse look captured.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        SceneManager.LoadScene("Backstory");
    }
    void helpButtonClick()
    {
        helpMenu.SetActive(true);
        mainMenu.SetActive(false);
    }

    void creditsButtonClick()
    {
        // Hides the cursor during the credits but leaves it unlocked.
        Cursor.visible = false;
        SceneManager.LoadScene("Final Credits");
    }


    void quitButtonClick()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }
}
