/*
 * Runs the in-game pause menu. Update toggles isPause on P, Escape or either Enter key, unless the
 * help or inventory panel is open; when pausing it shows the menu and stops time. OnGUI then
 * follows isPause on every GUI event: while paused it frees the cursor, and while unpaused it
 * hides the menu, inventory and loading panels and locks the cursor. Because of this, closing the
 * menu from anywhere only needs isPause cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuActivity : MonoBehaviour
{
    [SerializeField]
    public GameObject menu;
    public GameObject inventoryMenu;
    public GameObject helpMenu;
    public GameObject loadingMenu;
    public Button contButton;
    public Button quitButton;
    public Button invenButton;
    public Button helpButton;

    /// <summary>
    /// Single pause flag that OnGUI reads; it starts as false.
    /// </summary>
    private bool isPause;




    // Start is called before the first frame update
    void Start()
    {
        Button contBtn = contButton.GetComponent<Button>();
        contBtn.onClick.AddListener(contButtonClick);

        Button quitBtn = quitButton.GetComponent<Button>();
        quitBtn.onClick.AddListener(quitButtonClick);

        Button invenBtn = invenButton.GetComponent<Button>();
        invenBtn.onClick.AddListener(invenButtonClick);

        Button helpBtn = helpButton.GetComponent<Button>();
        helpBtn.onClick.AddListener(helpButtonClick);


    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return))
        {
            // While a sub-panel is open these keys do nothing, so those panels are left through
            // their own back buttons.
            if (!helpMenu.activeInHierarchy && !inventoryMenu.activeInHierarchy)
            {
                isPause = !isPause;
                if (isPause)
                {
                    menu.SetActive(true);
                    UnityEngine.Time.timeScale = 0f;
                }
                else
                {
                    // Unpausing here only restores time; OnGUI hides the panels.
                    UnityEngine.Time.timeScale = 1f;
                }
            }
        }
    }

    void contButtonClick()
    {
        // Has the same effect as unpausing by key; the menu disappears on the next OnGUI call.
        isPause = false;
        UnityEngine.Time.timeScale = 1f;
    }

    void quitButtonClick()
    {
        // Loads the title without resetting timeScale, which is still 0 if the game was paused.
        SceneManager.LoadScene("Title");
    }

    void invenButtonClick()
    {
        inventoryMenu.SetActive(true);
        menu.SetActive(false);
    }

    void OnGUI()
    {
        if (isPause)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else
        {
            // This branch runs on every GUI event while unpaused, so these panels cannot stay open
            // once isPause is false.
            menu.SetActive(false);
            inventoryMenu.SetActive(false);
            loadingMenu.SetActive(false);
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

    }

    void helpButtonClick()
    {
        helpMenu.SetActive(true);
        menu.SetActive(false);
    }
}
