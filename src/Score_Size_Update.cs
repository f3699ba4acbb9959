/*
 * Plays its AudioSource at start unless the game is paused, and stops it once
 * StaticVariables.isBikeMove is raised. It also resizes five UI texts every frame to match the
 * screen width.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score_Size_Update : MonoBehaviour {

	private float screenWidth;

	private float propostionalValue = 0.025f;


	public Text levelText;

	public Text levelNo;

	public Text bonusNo;

	public Text timeText;

	public Text timeValue;

	void Start () {

		if(!StaticVariables.isPause){
			GetComponent<AudioSource>().Play();
		}

		setFontSize();
	}
	
	// Update is called once per frame
	void Update () {

		if(StaticVariables.isBikeMove){
			GetComponent<AudioSource>().Stop();
			// Clearing the flag makes the stop happen once for each raise of isBikeMove.
			StaticVariables.isBikeMove = false;
		}

		setFontSize();
	}

	public void setFontSize(){
		
		screenWidth = Screen.width;
		
		// This overrides the field's initial 0.025, so every size is 2% of the width, e.g. 1280
		// pixels gives 25. Recalculating each frame follows changes in screen size or orientation.
		propostionalValue = 0.02f;
		
		levelText.fontSize  = (int)(screenWidth * propostionalValue); 

		timeText.fontSize = (int)(screenWidth * propostionalValue); 

		timeValue.fontSize = (int)(screenWidth * propostionalValue); 
		
		levelNo.fontSize  = (int)(screenWidth * propostionalValue); 
		
		bonusNo.fontSize  = (int)(screenWidth * propostionalValue); 
	}
}
