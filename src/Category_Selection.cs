/*
 * Runs the category and level selection menus from progress saved in PlayerPrefs: a
 * comma-separated list of unlocked level numbers under the "Level" key, and a star count under
 * "Star" plus the level number. On every frame it hides the locks of unlocked categories and
 * refreshes the star totals for each category. A category button stores
 * StaticVariables.categoryNo, and lockLevel then shows or hides that category's level buttons and
 * stars. A level button computes the global level number, stores it in StaticVariables.levelNo and
 * spawns the "Helpdialog" prefab. Levels come in blocks of five, so category index c holds levels
 * 5c+1 to 5c+5.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Category_Selection : MonoBehaviour {
	/// <summary>
	/// The PlayerPrefs key of the comma-separated unlock list, for example "1,2,3,6".
	/// </summary>
	private string Key="Level";
	private string[] places={"GREEN HILLS","MEADOWS","CITY","VILLAGE","SNOW CITY","SNOW",};
	/// <summary>
	/// A shared scratch total used by setStarInCategory and setTotStarInLevel; each of them resets
	/// it before summing.
	/// </summary>
	private int starCounter=0;
	//categeory dialog
	public GameObject categoryDialog;

	//level selection dialog
	public GameObject levelSelectDialog;

	public GameObject bikeSelection;
	public GameObject[] lockImageForCategory;
	public GameObject[] lockImageForLevel;
	public GameObject[] levelBtn;
	public GameObject[] levelBtnImage;
	public Text[] starCounterText;
	public Sprite starOn,starOff;
	public Text totStarText;
	public Text placeName;
	
	// Update is called once per frame
	void Update () {
		// Polled every frame, so a newly saved unlock or star shows without reopening the menu.
		lockCategorys();
		setStarInCategory();
	}
	//category 1 button : START
	public void category1BtnScript(){
		// The first category has no lock check and always opens, with levels 1 to 5.
		StaticVariables.categoryNo=0;
		lockLevel();
		levelSelectDialog.SetActive(true);
		categoryDialog.SetActive(false);
		AdManager.showAdMob();
	} //category 1 button :END
	//category 2 button : START
	public void category2BtnScript(){
		// Opens only once lockCategorys has hidden this lock image, which happens when level 6 is
		// in the unlock list.
		if(!lockImageForCategory[0].activeSelf){
		StaticVariables.categoryNo=1;
		lockLevel();
		levelSelectDialog.SetActive(true);
		categoryDialog.SetActive(false);
		AdManager.showAdMob();
		}
	} //category 2 button :END
	//category 3 button : START
	public void category3BtnScript(){
		if(!lockImageForCategory[1].activeSelf){
		StaticVariables.categoryNo=2;
		lockLevel();
		levelSelectDialog.SetActive(true);
		categoryDialog.SetActive(false);
		AdManager.showAdMob();
		}
	} //category 3 button :END
	//category 4 button : START
	public void category4BtnScript(){
		if(!lockImageForCategory[2].activeSelf){
		StaticVariables.categoryNo=3;
		lockLevel();
		levelSelectDialog.SetActive(true);
		categoryDialog.SetActive(false);
			AdManager.showAdMob();
		}

	} //category 4 button :END
	//category 5 button : START
	public void category5BtnScript(){
		if(!lockImageForCategory[3].activeSelf){
		StaticVariables.categoryNo=4;
		lockLevel();
		levelSelectDialog.SetActive(true);
		categoryDialog.SetActive(false);
			AdManager.showAdMob();
		}
	}//category 5 button END
	//category 6 button : START
	public void category6BtnScript(){
		if(!lockImageForCategory[4].activeSelf){
			StaticVariables.categoryNo=5;
			lockLevel();
			levelSelectDialog.SetActive(true);
			categoryDialog.SetActive(false);
			AdManager.showAdMob();
		}
	}//category 6 button END
	//---------------------------------------------------------------
	//level1 button : START
	public void btn1Script(){
		// The first level of a category has no lock check; categoryNo 2 gives 1 + 10 = level 11.
		int level=1+StaticVariables.categoryNo*5;
		StaticVariables.levelNo=level;
		Object.Instantiate(Resources.Load("Helpdialog"));
		bikeSelection.SetActive(false);
	}//end
	//level2 button : START
	public void btn2Script(){
		int level=2+StaticVariables.categoryNo*5;
		// For example, categoryNo 1 gives level 7, which must be in the saved unlock list.
		if(!isLevelLock(level)){
		StaticVariables.levelNo=level;
		Object.Instantiate(Resources.Load("Helpdialog"));
		bikeSelection.SetActive(false);
		}
	}//end
	//level3 button : START
	public void btn3Script(){
		int level=3+StaticVariables.categoryNo*5;
		if(!isLevelLock(level)){
		StaticVariables.levelNo=level;
		Object.Instantiate(Resources.Load("Helpdialog"));
		bikeSelection.SetActive(false);
		}
	}//end
	//level4 button : START
	public void btn4Script(){
		int level=4+StaticVariables.categoryNo*5;
		if(!isLevelLock(level)){
		StaticVariables.levelNo=level;
		Object.Instantiate(Resources.Load("Helpdialog"));
		bikeSelection.SetActive(false);
		}
	}//end
	//level5 button : START
	public void btn5Script(){
		int level=5+StaticVariables.categoryNo*5;
		if(!isLevelLock(level)){
		StaticVariables.levelNo=level;
		Object.Instantiate(Resources.Load("Helpdialog"));
		bikeSelection.SetActive(false);
		}
	}//end
	//-----------------------------------
	private void setStarInLevelSelection(){
		// Each button image needs exactly three children named "Star", taken in child order, to
		// fill the three-slot array that setCup writes.
		for(int i=1;i<=5;i++){
			Image[] images=new Image[3];
			int counter=0;
			foreach(Transform a in levelBtnImage[i-1].transform){
				if(a.name=="Star"){
					images[counter]=a.gameObject.GetComponent<Image>();
					counter++;
				}
			}
			int level=i+StaticVariables.categoryNo*5;
			setCup(images,level);
		}
	}
	/// <summary>
	/// Resets all three stars to off and then lights the first starNo of them; any count other than
	/// 1 to 3, including the default 0, leaves all of them off.
	/// </summary>
	private void setCup(Image[] image,int level){
		
		int starNo=PlayerPrefs.GetInt("Star"+level,0);
		image[0].sprite=starOff;
		image[1].sprite=starOff;
		image[2].sprite=starOff;
		if(starNo==3){
			image[0].sprite=starOn;
			image[1].sprite=starOn;
			image[2].sprite=starOn;
		}
		if(starNo==2){
			image[0].sprite=starOn;
			image[1].sprite=starOn;
			image[2].sprite=starOff;
		}
		if(starNo==1){
			image[0].sprite=starOn;
			image[1].sprite=starOff;
			image[2].sprite=starOff;
		}
	}
	/// <summary>
	/// Unlocking the first level of the next category (6, 11, 16, 21 or 26) hides that category's
	/// lock image. Matching is by whole entries after Split, so "16" does not count as "6". Nothing
	/// here shows a lock again, and with no saved list it returns early.
	/// </summary>
	private void lockCategorys(){
		string levelKeys=getLevel();
		if(levelKeys.Equals(string.Empty)){
			return;
		}
		string[] levels=levelKeys.Split(',');
		ArrayList levelArray=new ArrayList();
		for(int i=0;i<levels.Length;i++){
			levelArray.Add(levels[i]);
		}
		if(levelArray.Contains("6")){
			lockImageForCategory[0].SetActive(false);
		}
		if(levelArray.Contains("11")){
			lockImageForCategory[1].SetActive(false);
		}
		if(levelArray.Contains("16")){
			lockImageForCategory[2].SetActive(false);
		}
		if(levelArray.Contains("21")){
			lockImageForCategory[3].SetActive(false);
		}
		if(levelArray.Contains("26")){
			lockImageForCategory[4].SetActive(false);
		}
	}
	private void setStarInCategory(){
		// Sums levels 5i+1 to 5i+5 for each of the six categories, so i=1 reads Star6 to Star10,
		// shown out of 15 at three per level.
		for(int i=0;i<6;i++){
			starCounter=0;
		for(int j=1;j<=5;j++){
				starCounter=starCounter+PlayerPrefs.GetInt("Star"+(j+i*5),0);
			}
			starCounterText[i].text=starCounter+"/15";
		}
	}
	private void lockLevel(){
		string levelKeys=getLevel();
		if(levelKeys.Equals(string.Empty)){
			// An empty save is read as only level 1 unlocked, so levels 2 to 5 of every category
			// show as locked.
			levelKeys="1";
		}
		string[] levels=levelKeys.Split(',');
		ArrayList levelArray=new ArrayList();

		for(int i=0;i<levels.Length;i++){
			levelArray.Add(levels[i]);
		}
		//------------
		Debug.Log(places[StaticVariables.categoryNo]);
		// Only levels 2 to 5 have buttons and lock images, indexed from 0, so levelBtn[0] is the
		// category's second level; a locked level's button is hidden and its lock image shown.
		for(int i=2;i<=5;i++){
			int level=i+StaticVariables.categoryNo*5;
			if(levelArray.Contains(""+level)){
				levelBtn[i-2].SetActive(true);
				lockImageForLevel[i-2].SetActive(false);
			}else{
				levelBtn[i-2].SetActive(false);
				lockImageForLevel[i-2].SetActive(true);
				}

		}
		// places is indexed by categoryNo, with one name for each of the six categories.
		placeName.text=places[StaticVariables.categoryNo];
		setTotStarInLevel();
		setStarInLevelSelection();
	}
	private void setTotStarInLevel(){
		starCounter=0;
		for(int j=1;j<=5;j++){
			starCounter=starCounter+PlayerPrefs.GetInt("Star"+(j+StaticVariables.categoryNo*5),0);
		}
		totStarText.text=""+starCounter;
	}
	/// <summary>
	/// Unlike lockLevel, an empty save counts every level as locked here; the check is an exact
	/// entry match.
	/// </summary>
	private bool isLevelLock(int levelno){
		string levelKeys=getLevel();
		if(levelKeys.Equals(string.Empty)){
			return true;
		}
		string[] levels=levelKeys.Split(',');
		ArrayList levelArray=new ArrayList();
		for(int i=0;i<levels.Length;i++){
			levelArray.Add(levels[i]);
		}
		if(levelArray.Contains(""+levelno)){
			return false;
		}else{
			return true;
		}
	}
	/// <summary>
	/// Back goes from level selection to the category dialog; from the category dialog it loads
	/// scene index 0.
	/// </summary>
	public void backBtnScript(){
		if(levelSelectDialog.activeSelf){
			levelSelectDialog.SetActive(false);
			categoryDialog.SetActive(true);
		}else{
			Application.LoadLevel(0);
		}
	}
	private string getLevel(){
		return PlayerPrefs.GetString(Key,string.Empty);
	}
}
