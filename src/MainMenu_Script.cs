using UnityEngine;

public class MainMenu_Script : MonoBehaviour {

	public GameObject mainMenu;

	public GameObject bikeSelection;

	private bool runOnce;
	
	private int number;

	void Start () {
		runOnce = false;

		// Puts the camera on the first bike slot, bikePositions[0] in Select_Bike_.
		Camera.main.transform.position = new Vector3(-17.9f ,-0.9892097f ,-10);

		Screen.orientation = ScreenOrientation.Landscape;
	}

	void Update () {

		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel(0);
		}

	}

}
