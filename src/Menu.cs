/*
 * Main menu button handlers: Race spawns the level selection prefab and destroys the menu held in
 * Game_Controller.destoryMenu unless a dialog is showing; Bike swaps to bike selection; About
 * opens its dialog; Exit quits.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject bikeSelection;
	public GameObject aboutDialog;

	// Use this for initialization
	void Start () {

	}
	public void raceBtnScript(){
		if(!StaticVariables.isDialogShow){
			Instantiate(Resources.Load("LevelSelection"));
			Destroy(Game_Controller.destoryMenu);
		}
	}
	public void bikeBtnScript(){
		bikeSelection.SetActive(true);
		mainMenu.SetActive(false);
	}
	public void aboutBtnScript(){
		aboutDialog.SetActive(true);
	}
	public void exitBtnScript(){
		Application.Quit();
	}
}
