/*
 * Makes a GUITexture act as a pressable button: while the pointer is over it, the object takes the
 * press scale, otherwise the normal scale. A press or release over it plays its AudioSource unless
 * the game is paused, and opens a store page when linkType is rate. playOnce limits that to once
 * per press. The static isClicked is set by any instance whose texture is hit and cleared whenever
 * an instance starts.
 */
using UnityEngine;

public class Selection_Button_click : MonoBehaviour {

	public static bool isClicked = false;

	private RuntimePlatform platform = Application.platform;

	public Vector3 normal;

	public Vector3 press;

	private bool playOnce;

	public string linkType = string.Empty;

	void Start () {
		isClicked = false;
	}
	
	void Update () {

		if(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer){
			
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					applyLogic(Input.GetTouch(0).position,"down");
					checkHitImage(Input.GetTouch(0).position,press);
				}

				if(Input.GetTouch(0).phase == TouchPhase.Moved){
					checkHitImage(Input.GetTouch(0).position,press);
				}

				if(Input.GetTouch(0).phase == TouchPhase.Ended){
					applyLogic(Input.GetTouch(0).position,"up");
					checkHitImage(Input.GetTouch(0).position,normal);
				}
			}
			
		}else if(platform == RuntimePlatform.WindowsEditor){
			
			if(Input.GetMouseButtonDown(0)){
				applyLogic(Input.mousePosition,"down");
				checkHitImage(Input.mousePosition,press);
			}

			// While the mouse button is held, the press scale stays only as long as the pointer is
			// over the texture; moving off restores normal.
			if(Input.GetMouseButton(0)){
				checkHitImage(Input.mousePosition,press);
			}

			if(Input.GetMouseButtonUp(0)){
				applyLogic(Input.mousePosition,"up");
				// Cleared after applyLogic so every mouse press can trigger again.
				playOnce = false;
				checkHitImage(Input.mousePosition,normal);
			}
		}
	}

	/// <summary>
	/// size is applied only on a hit; a miss restores normal.
	/// </summary>
	void checkHitImage(Vector2 position,Vector3 size){
		if(((GUITexture)GetComponent(typeof(GUITexture))).HitTest(position)){
			isClicked = true;
			transform.localScale = size;
		}else{
			transform.localScale = normal;
		}
	}


	/// <summary>
	/// Only linkType rate opens anything; any other value does nothing.
	/// </summary>
	void setLink(){
		if(linkType == "rate"){
			Application.OpenURL("market://details?id=com.obdetro.dirtBikeRace");
		}


	}

	/// <summary>
	/// playOnce makes a press over the button act only once, and a release over it clears the flag.
	/// On touch only that release clears it, so a finger lifted elsewhere leaves the flag set for
	/// the next press.
	/// </summary>
	void applyLogic(Vector2 position,string state){

		if(((GUITexture)GetComponent(typeof(GUITexture))).HitTest(position)){

			if(!playOnce){
				playOnce = true;
				if(!StaticVariables.isPause){
					GetComponent<AudioSource>().Play();
				}

				setLink();
			}

			if(state == "up"){
				playOnce = false;
			}

		}
		
	}
	

	
}
