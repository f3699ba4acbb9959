using UnityEngine;

/// <summary>
/// The race state that the scripts share. level1DefluatValue puts it back to the values a race
/// starts with; levelNo, categoryNo and levelObject stay.
/// </summary>
public class StaticVariables {

	public static string bikeKey = "Bike";

	public static int levelNo;

	public static int categoryNo;

	public static GameObject levelObject;

	public static string isSpeed;

	public static float breakTorque;

	public static bool grounded;

	public static Transform camFellowBody;

	public static bool isLevelClear;

	public static bool isBikeBlast;

	public static bool isHelpRead;

	public static bool isDialogShow;

	public static float cameraEndPoint;

	public static bool isBikeIdol;

	public static bool isPause;

	public static bool pusDialog;

	public static int totalCoin;

	public static int levelTime;

	public static bool isBikeMove;

	static StaticVariables(){
		level1DefluatValue();
	}

	public static void level1DefluatValue(){
		isSpeed = "s";
		breakTorque = 1000;
		grounded = true;
		camFellowBody = null;
		isLevelClear = false;
		isBikeBlast = false;
		isHelpRead = false;
		isDialogShow = false;
		cameraEndPoint = 0;
		isBikeIdol = false;
		isPause = false;
		pusDialog = false;
		totalCoin = 0;
		levelTime = 0;
		isBikeMove = false;
	}
}
