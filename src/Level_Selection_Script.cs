/*
 * Drives one level button on the selection screen. On Start it reads the comma-separated list of
 * unlocked levels from PlayerPrefs key Level, seeding it with 1 when empty. It shows the trophies
 * earned for the level named by its GUIText child, then either keeps the number visible or blanks
 * it and shows the lock child. A release over the button's GUITexture copies the number into
 * StaticVariables.levelNo and, if the level is unlocked, opens the help dialog and destroys
 * levelComp.
 */
using UnityEngine;
using System.Collections;


public class Level_Selection_Script : MonoBehaviour {

	private RuntimePlatform platform = Application.platform;

	private string level = "";

	private string Key = "Level";

	public Texture normalImage;

	public Texture lockImage;

	public Texture enableTropy;

	public Texture disableTropy;

	/// <summary>
	/// True when the level is locked. It is set while scanning the number child and read both by
	/// the lock child and by applyLogic.
	/// </summary>
	private bool playOnce;

	private int index = 1;

	public GameObject levelComp;

	private System.Collections.ArrayList list;

	void Start () {
		getOpenlevel();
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

	}

	void saveLevel(string key, string value){
		PlayerPrefs.SetString(key,value);
		
	}


	string getLevel(string key){
		return PlayerPrefs.GetString(key);
	}

	/// <summary>
	/// currentLevel is used as a PlayerPrefs int key holding the earned count. A count of 3 enables
	/// every trophy child, 2 the first two and 1 only the first, in child order; 0 or a missing key
	/// leaves the textures unchanged.
	/// </summary>
	void setCup(int currentLevel){

		if(PlayerPrefs.GetInt(currentLevel + "") != 0){
			
			if(PlayerPrefs.GetInt(currentLevel + "") == 3){
				foreach (Transform child in transform){
					if(child.transform.gameObject.name == "trophy"){
						child.transform.gameObject.GetComponent<GUITexture>().texture = enableTropy;
					}
				}
			}
				
			if(PlayerPrefs.GetInt(currentLevel + "") == 2){
				index = 1;
				foreach (Transform child in transform){
					if(child.transform.gameObject.name == "trophy"){
						if(index == 1){
							child.transform.gameObject.GetComponent<GUITexture>().texture = enableTropy;
						}
						if(index == 2){
							child.transform.gameObject.GetComponent<GUITexture>().texture = enableTropy;
						}
						if(index == 3){
							child.transform.gameObject.GetComponent<GUITexture>().texture = disableTropy;
						}
						index++;
					}
				}
			
			}
				
			if(PlayerPrefs.GetInt(currentLevel + "") == 1){
				index = 1;
				foreach (Transform child in transform){
					if(child.transform.gameObject.name == "trophy"){
						if(index == 1){
							child.transform.gameObject.GetComponent<GUITexture>().texture = enableTropy;
						}
						if(index == 2){
							child.transform.gameObject.GetComponent<GUITexture>().texture = disableTropy;
						}
						if(index == 3){
							child.transform.gameObject.GetComponent<GUITexture>().texture = disableTropy;
						}
						index++;
					}
				}
			}
		}
	}

	void getOpenlevel(){
		
		level = getLevel(Key);

		//Check level is empty or not
		
		if(level.Equals("")){
			level = "1";
			saveLevel(Key,"1");
		}
		
		// For example, a stored value of 1,2,3 unlocks the buttons whose text is exactly 1, 2 or
		// 3. The check compares strings, so the text must match the saved form.
		string[] levels = level.Split(',');
		
		list = new System.Collections.ArrayList();
		
		GameObject levelNumber = null;
		
		GameObject lockObj = null;
		
		for(int loop = 0; loop < levels.Length; loop++){
			list.Add(levels[loop]);
		}

		// Child order matters: the number child must come before the lock child, because the
		// lock's visibility reads playOnce, which is set while handling the number.
		foreach (Transform child in transform){
			if(child.transform.gameObject.name != "lock" && child.transform.gameObject.name != "trophy"){
				levelNumber = child.transform.gameObject;
				
				// Parsed before the lock check, so the text must be a plain integer at this point;
				// a locked button's text is cleared only afterwards.
				setCup(int.Parse(levelNumber.GetComponent<GUIText>().text));

				if(list.Contains(levelNumber.GetComponent<GUIText>().text)){
					playOnce = false;
					GetComponent<GUITexture>().texture = normalImage;
				}else{
					// Blanking the text hides the number and also keeps applyLogic from reading it
					// into levelNo.
					levelNumber.GetComponent<GUIText>().text = "";
					playOnce = true;
					GetComponent<GUITexture>().texture = normalImage;
				}
			}
			
			
			if(child.transform.gameObject.name == "lock"){
				lockObj = child.transform.gameObject;
				if(playOnce){
					lockObj.SetActive(true);
				}else{
					lockObj.SetActive(false);
				}
			}

		}
		
	}

	void applyLogic(Vector2 position,string state){
		// Every button instance sees the same input, and only the one whose texture was hit goes
		// on.
		if(((GUITexture)GetComponent(typeof(GUITexture))).HitTest(position)){
			if(state == "up"){
				foreach (Transform child in transform){
					if(child.transform.gameObject.name != "lock" && child.transform.gameObject.name != "trophy"){
						if(!child.gameObject.GetComponent<GUIText>().text.Equals("")){
							StaticVariables.levelNo = int.Parse(child.gameObject.GetComponent<GUIText>().text);
						}
					}
				}
				
				// A locked button's blank text left levelNo unchanged above, and here it also
				// keeps the race from starting.
				if(!playOnce){
					startRace();
				}
			}

		}

	}

	void startRace(){
		Instantiate(Resources.Load("Helpdialog"));
		Destroy(levelComp);
	}

}
