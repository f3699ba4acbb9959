/*
 * Treats this object's GUITexture as a menu button. On Android and iPhone it reads the first
 * touch, and in the Windows player the left mouse button; a release inside the texture destroys
 * the parent object and spawns the MainMenu prefab.
 */
using UnityEngine;

public class Menu_Script : MonoBehaviour
{
		/// <summary>
		/// Read once when the component is created; platforms other than these three get no input
		/// handling.
		/// </summary>
		RuntimePlatform platform = Application.platform;
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer) {
						if (Input.touchCount > 0) {
								if (Input.GetTouch (0).phase == TouchPhase.Began) {
										applyLogic (Input.GetTouch (0).position, "down");
								}
								
								if (Input.GetTouch (0).phase == TouchPhase.Ended) {
										applyLogic (Input.GetTouch (0).position, "up");
								}
						}
				} else if (platform == RuntimePlatform.WindowsPlayer) {
						if (Input.GetMouseButtonDown (0)) {
								applyLogic (Input.mousePosition, "down");
						}
			
						if (Input.GetMouseButtonUp (0)) {
								applyLogic (Input.mousePosition, "up");
						}
				}
		}
		private void applyLogic (Vector2 position, string state)
		{
				if (GetComponent<GUITexture>().HitTest (position)) {
						// Each event is hit-tested on its own, and only a release inside the
						// texture acts.
						if (state == "up") {
								menu ();
						}
				}
		}
		private void menu ()
		{
				Object.Destroy (transform.parent.gameObject);
				// The new menu is stored in Game_Controller.destoryMenu so that Menu.raceBtnScript
				// can destroy it later.
				Game_Controller.destoryMenu = Object.Instantiate (Resources.Load ("MainMenu")) as GameObject;
		}
}
