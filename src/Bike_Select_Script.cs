using UnityEngine;

/// <summary>
/// ExecuteInEditMode also runs Start and Update in the editor, not only in play mode.
/// </summary>
[ExecuteInEditMode]
public class Bike_Select_Script : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject bikeSelection;

	// Use this for initialization
	void Start () {

		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Escape goes back to the main menu on key release.
		if(Input.GetKeyUp(KeyCode.Escape)){
			mainMenu.SetActive(true);
			bikeSelection.SetActive(false);

		}
	}
}
