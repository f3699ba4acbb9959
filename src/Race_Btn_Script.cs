/*
 * Handles a race button. Pressing over its GUITexture shows an ad through AdManager. Releasing
 * over it opens the level selection and destroys the object held in Game_Controller.destoryMenu.
 */
using UnityEngine;

public class Race_Btn_Script : MonoBehaviour {

	private RuntimePlatform platform = Application.platform;
	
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
	}


	void applyLogic(Vector2 position,string state){
		if(((GUITexture)GetComponent(typeof(GUITexture))).HitTest(position)){
			if(state == "down"){
				AdManager.showAdMob();
			}else{
				startRace();
			}

		}

	}

	void startRace(){

		// While StaticVariables.isDialogShow is set, the release is ignored, so nothing opens and
		// the menu stays.
		if(!StaticVariables.isDialogShow){
			Instantiate(Resources.Load("LevelSelection"));
			Destroy(Game_Controller.destoryMenu);
		}
	}

}
