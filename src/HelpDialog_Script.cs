/*
 * Shows a help overlay that freezes game time until the player releases a touch or click on its
 * GUITexture. The release then spawns the current level's prefab, picks a background from
 * StaticVariables.levelNo and removes the overlay. Escape instead leaves without playing: it loads
 * the MainMenu prefab when value is non-empty, otherwise LevelSelection, and stores the new object
 * in Game_Controller.destoryMenu. Both exits destroy this object.
 */
using UnityEngine;

public class HelpDialog_Script : MonoBehaviour {

	/// <summary>
	/// Guards the Escape branch, so a second key release before Destroy takes effect at frame end
	/// cannot spawn a second menu.
	/// </summary>
	private bool runOnce;

	public string value;

	private RuntimePlatform platform = Application.platform;
	
	void Start () {
		runOnce = false;

		// A zero timeScale stops scaled time and physics, but Update and input keep running, so
		// the dialog still reacts to taps and keys.
		Time.timeScale = 0;
	}

	void Update () {

		if(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer){
			
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					applyLogic(Input.GetTouch(0).position,"down");
				}
				if(Input.GetTouch(0).phase == TouchPhase.Ended){
					applyLogic(Input.GetTouch(0).position,"up");
				}
			}
			
		}else if(platform == RuntimePlatform.WindowsEditor){
			
			if(Input.GetMouseButtonDown(0)){
				applyLogic(Input.mousePosition,"down");
			}
			if(Input.GetMouseButtonUp(0)){
				applyLogic(Input.mousePosition,"up");
			}
		}

		if(Input.GetKeyUp(KeyCode.Escape) && !runOnce){
			runOnce = true;
			if(value != System.String.Empty){
				Game_Controller.destoryMenu = Instantiate(Resources.Load("MainMenu")) as GameObject;
				Destroy(gameObject);
			}else{
				Destroy(gameObject);
				Game_Controller.destoryMenu = Instantiate(Resources.Load("LevelSelection")) as GameObject;
			}
		}

	}


	void setBackgroundImage(){
		// For level 12, setBacground gives 2, so sprite bg2 goes on the camera's first child. The
		// camera needs at least two children for the level 21 check below.
		Camera.main.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("bg" + setBacground(),typeof(Sprite)) as Sprite;

		if(StaticVariables.levelNo >= 21){
			Camera.main.transform.GetChild(1).gameObject.SetActive(true);
		}else{
			Camera.main.transform.GetChild(1).gameObject.SetActive(false);
		}
	}
	

	/// <summary>
	/// Maps levels in blocks of five to 0 through 5, e.g. 7 gives 1 and 26 gives 5. Any level
	/// outside 1 to 30 falls back to 0.
	/// </summary>
	int setBacground(){
		
		if(StaticVariables.levelNo >=1 && StaticVariables.levelNo <=5)
			return 0;
		
		if(StaticVariables.levelNo >=6 && StaticVariables.levelNo <=10)
			return 1;
		
		if(StaticVariables.levelNo >=11 && StaticVariables.levelNo <=15)
			return 2;
		
		if(StaticVariables.levelNo >=16 && StaticVariables.levelNo <=20)
			return 3;
		
		if(StaticVariables.levelNo >=21 && StaticVariables.levelNo <=25)
			return 4;

		if(StaticVariables.levelNo >=26 && StaticVariables.levelNo <=30)
			return 5;

		return 0;
	}



	void applyLogic(Vector2 position,string state){
		if(((GUITexture)GetComponent(typeof(GUITexture))).HitTest(position)){
			// Only a release over the texture counts; a press alone does nothing. The prefab name
			// is Level plus the number, e.g. Level7.
			if(state == "up"){
				Time.timeScale = 1;
				StaticVariables.isHelpRead = true;
				StaticVariables.levelObject = Instantiate(Resources.Load("Level" + StaticVariables.levelNo)) as GameObject;


				setBackgroundImage();

				Destroy(gameObject);
				StaticVariables.isSpeed = "s";
			}

		}

	}
	
}
