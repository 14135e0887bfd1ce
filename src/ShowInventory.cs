/*
 * Keeps a panel of buttons in step with the player's item list, one button per item. Start builds
 * the first grid; Update rebuilds it whenever the count changes or inventoryHasChanged is set, and
 * clears that flag. A click shows the text of the item at the button's captured index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class ShowInventory : MonoBehaviour 
{
	[SerializeField]

	public GameObject prefabButton;
	public RectTransform ParentPanel;
	public GameObject player;
	public Text message;

	/// <summary>
	/// Item count at the last build, compared each frame to catch additions or removals.
	/// </summary>
	private int inventoryCount;

	void Start()
	{
		ThirdPersonUserControl tpuc = player.GetComponent<ThirdPersonUserControl> ();

		//get the number of items and make same number of buttons
		int i=0;
		inventoryCount = tpuc.myItems.Count;
		int row = 0;
		int column = 0;
		foreach (Item item in tpuc.myItems) {
		
			GameObject newButton = Instantiate (prefabButton);
			newButton.transform.SetParent (ParentPanel, false);
			newButton.transform.localScale = new Vector3 (1f, 1f, 1f);
			// Four buttons per row, 80 apart; e.g. i = 5 gives x = 80 * 1 - 260 = -180 and row 1,
			// so y = -48 - 64 = -112.
			newButton.transform.localPosition = new Vector3 (80 * (i % 4) - 260, -48 - row * 64);
			newButton.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("Sprites/Diary");

			Button tempButton = newButton.GetComponent<Button> ();
			// A copy made each iteration, so each listener keeps its own index instead of sharing
			// i.
			int tempInt = i;
			tempButton.onClick.AddListener (() => ButtonClicked (tempInt));

			i++;
			column++;
			if (column >= 4) {
				column = 0;
				row++;
			}
		}
	}

	void Update()
	{
		ThirdPersonUserControl tpuc = player.GetComponent<ThirdPersonUserControl> ();

		int itemCount = tpuc.myItems.Count;
		if (itemCount != inventoryCount || tpuc.inventoryHasChanged == true) {
			
			//change sprite of buttons to reflect inventory items
			foreach (Transform oldButton in ParentPanel)
				Destroy(oldButton.gameObject);
			// Destroy takes effect later in the frame, so the old buttons are detached at once to
			// leave the panel empty before the new ones are added.
			ParentPanel.DetachChildren();
			
			//get the number of items and make same number of buttons
			int i = 0;
			tpuc.inventoryHasChanged = false;
			inventoryCount = itemCount;
			int column = 0;
			int row = 0;
			foreach (Item item in tpuc.myItems) {
				GameObject newButton = Instantiate (prefabButton);
				newButton.transform.SetParent (ParentPanel, false);
				newButton.transform.localScale = new Vector3 (1f, 1f, 1f);
				newButton.transform.localPosition = new Vector3 (80 * (i % 4) + 48, -48 - row * 64);
				newButton.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite> ("Sprites/" + tpuc.myItems [i].myType);

				Button tempButton = newButton.GetComponent<Button>();     
				int tempInt = i;
				tempButton.onClick.AddListener(() => ButtonClicked(tempInt));

				i++;
				column++;
				if (column >= 4) {
					column = 0;
					row++;
				}
			}
		}
	}

	void ButtonClicked(int buttonNo)
	{
		ThirdPersonUserControl tpuc = player.GetComponent<ThirdPersonUserControl> ();
		message.text = tpuc.myItems [buttonNo].myText;
	}
}
