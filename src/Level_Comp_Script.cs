/*
 * Fills the level-end panels every frame for StaticVariables.levelNo from PlayerPrefs: best and
 * current scores stored as strings under "Best" and "Current" plus the level number, defaulting to
 * "0", and star sprites from the saved star count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_Comp_Script : MonoBehaviour {

	public Text bestScoreFail,bestScoreComp,currScoreComp;
	public Image[] starImage;
	public Sprite starOn,starOff;
	void Update () {
		bestScoreFail.text="Best:"+PlayerPrefs.GetString("Best"+StaticVariables.levelNo,"0");
		bestScoreComp.text="Best:"+PlayerPrefs.GetString("Best"+StaticVariables.levelNo,"0");
		currScoreComp.text="Score:"+PlayerPrefs.GetString("Current"+StaticVariables.levelNo,"0");
		setStar();
	}
	/// <summary>
	/// A saved count of 0 or above 3 matches no branch and leaves the sprites as they were; the
	/// 3-star branch sets every starImage, while the other two set exactly three.
	/// </summary>
	private void setStar(){
		if(PlayerPrefs.GetInt("Star"+StaticVariables.levelNo)==3){
			for(int i=0;i<starImage.Length;i++){
				starImage[i].sprite=starOn;
			}
		}
		if(PlayerPrefs.GetInt("Star"+StaticVariables.levelNo)==2){
			starImage[0].sprite=starOn;
			starImage[1].sprite=starOn;
			starImage[2].sprite=starOff;

		}
		if(PlayerPrefs.GetInt("Star"+StaticVariables.levelNo)==1){
			starImage[0].sprite=starOn;
			starImage[1].sprite=starOff;
			starImage[2].sprite=starOff;
		}
	}
}
