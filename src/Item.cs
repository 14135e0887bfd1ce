using UnityEngine;

/// <summary>
/// A pick-up: the hero carries it in his inventory, which shows its sprite by type and its text.
/// </summary>
public class Item : MonoBehaviour
{
	public string myType;
	public string myText;
}
