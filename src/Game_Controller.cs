using UnityEngine;

/// <summary>
/// Starts the game in scene 0: loads the main menu and keeps it in destoryMenu, so that the
/// scripts that leave it can destroy it.
/// </summary>
public class Game_Controller : MonoBehaviour {

	public static GameObject destoryMenu;

	void Start () {
		destoryMenu = Instantiate(Resources.Load("MainMenu")) as GameObject;
	}
}
