using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Inventory screen whose Back button returns to the pause menu.
/// </summary>
public class InventoryActivity : MonoBehaviour
{
    [SerializeField]
    public GameObject menu;
    public GameObject inventoryMenu;
    public Button backButton;

    // Start is called before the first frame update
    void Start()
    {
        Button backBtn = backButton.GetComponent<Button>();
        backBtn.onClick.AddListener(backButtonClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// MenuActivity ignores the pause keys while the inventory is active, so this button is the way
    /// back to the pause menu.
    /// </summary>
    void backButtonClick()
    {
        menu.SetActive(true);
        inventoryMenu.SetActive(false);
    }
}
