/*
 * Restarts the current level when its GUITexture is tapped or clicked and released inside it. It
 * resets shared state, returns the camera to its start x, replaces the spawned level with a fresh
 * "Level"+levelNo prefab, and removes its own parent dialog. Input is read from the first touch on
 * Android and iPhone, and from the left mouse button in the Windows player.
 */
using UnityEngine;

public class Replay_Script : MonoBehaviour {
	RuntimePlatform platform=Application.platform;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(platform==RuntimePlatform.Android || platform==RuntimePlatform.IPhonePlayer){
			if(Input.touchCount>0){
				if(Input.GetTouch(0).phase==TouchPhase.Began){
					applyLogic(Input.GetTouch(0).position,"down");
				}
				
				if(Input.GetTouch(0).phase==TouchPhase.Ended){
					applyLogic(Input.GetTouch(0).position,"up");
				}
			}
		}else if(platform==RuntimePlatform.WindowsPlayer){
			if(Input.GetMouseButtonDown(0)){
				applyLogic(Input.mousePosition,"down");
			}
			
			if(Input.GetMouseButtonUp(0)){
				applyLogic(Input.mousePosition,"up");
			}
		}
	}
	private void applyLogic(Vector2 position,string state){
		if(GetComponent<GUITexture>().HitTest(position)){
			// Press events reach here but do nothing; only a release inside the texture replays.
			if(state=="down"){

			}
			if(state=="up"){
				replay();
			}
		}
	}
	private void replay(){
		
		StaticVariables.level1DefluatValue();
		// Only x is reset, to -17.8; the camera's current y and z are kept.
		Camera.main.transform.position=new Vector3(-17.8f,Camera.main.transform.position.y,Camera.main.transform.position.z);
		// The old level has to be destroyed while StaticVariables.levelObject still points to it;
		// swapping this line with the next would destroy the new instance.
		Object.Destroy(StaticVariables.levelObject);
		StaticVariables.levelObject=Object.Instantiate(Resources.Load("Level"+StaticVariables.levelNo)) as GameObject;
		Object.Destroy(transform.parent.gameObject);
		

	}
}
