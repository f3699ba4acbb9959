/*
 * Sizes the assigned GUIText once at start to 9% of the screen width, e.g. a width of 1280 pixels
 * gives 115.
 */
using UnityEngine;

public class Level_Selection_Text : MonoBehaviour {

	private float propostionalValue;
	
	private float screenWidth;

	public GUIText text;

	void Start () {
	
		screenWidth = Screen.width;
		
		propostionalValue = 0.09f;
		
		text.fontSize = (int)(screenWidth * propostionalValue);
		
	}

}
