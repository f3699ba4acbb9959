/*
 * Runs a bike selection carousel. Five bikes sit at fixed camera x positions, and the chosen index
 * is kept in currentIndex and saved in PlayerPrefs under StaticVariables.bikeKey. Start restores
 * the saved index, moves the camera there and enlarges that bike. A horizontal swipe or drag
 * changes the index by one and sets front or back. Update then slides the camera 0.3 units per
 * frame toward the new position while it grows the target bike's scale.
 */
using UnityEngine;

public class Select_Bike_ : MonoBehaviour {

	private int index;

	/// <summary>
	/// Index 0 to 4 into bikePositions and bike1 to bike5; it is also saved under bikeKey.
	/// </summary>
	public static int currentIndex;

	/// <summary>
	/// Screen x of the press and of the release; their difference decides the swipe direction.
	/// </summary>
	private float startPos,endPos;

	private float posIndex;

	/// <summary>
	/// front and back are static and tell which way the camera is sliding. Each move sets one and
	/// clears the other.
	/// </summary>
	public  static bool front;

	public static bool back;

	//1 to 5 bike

	public GameObject bike1;

	public GameObject bike2;

	public GameObject bike3;

	public GameObject bike4;

	public GameObject bike5;

	/// <summary>
	/// Shared scale counter for the growing bike. It starts at 1 and nothing in this class resets
	/// it between moves.
	/// </summary>
	public static float xScale0 = 1;

	public static float yScale0 = 1;

	private GameObject currentBike;

	private GameObject nextBike;

	private int noOfBike = 5;

	private float[] bikePositions = new float[5];

	private int scrollIndex = 20;

	private RuntimePlatform platform = Application.platform;

	void Start () {

		// bikePositions must be filled before showSelectedBike indexes it.
		addPointsInArray();

		getBikes();
		
		showSelectedBike();

		resizeBike();

		disableSnow();
		
		Camera.main.transform.position =  new Vector3(bikePositions[currentIndex],Camera.main.transform.position.y,Camera.main.transform.position.z);

	}

	void showSelectedBike(){		
		// A saved index outside 0 to 4 would throw on bikePositions; a missing key gives 0.
		currentIndex = getBike(StaticVariables.bikeKey);

		Camera.main.transform.position =  new Vector3(bikePositions[currentIndex],Camera.main.transform.position.y,Camera.main.transform.position.z);

		saveBike(StaticVariables.bikeKey,currentIndex);
	}

	void disableSnow(){
		for(int loop = 0; loop < Camera.main.transform.GetChild(1).childCount; loop++){
			if(loop % 2 == 0){
				Camera.main.transform.GetChild(1).GetChild(loop).gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load(string.Empty,typeof(Sprite)) as Sprite;
			}else{
				Camera.main.transform.GetChild(1).GetChild(loop).gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load(string.Empty,typeof(Sprite)) as Sprite;
			}
		}
	}


	void Update () {

		if(platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer){
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					startPos = Input.GetTouch(0).position.x;
				}
				if(Input.GetTouch(0).phase == TouchPhase.Ended){
					endPos = Input.GetTouch(0).position.x;
					swipe();
				}
			}
			
		}else if(platform == RuntimePlatform.WindowsEditor){
			

			if(Input.GetMouseButtonDown(0)){
				startPos = Input.mousePosition.x;
			}
			
			if(Input.GetMouseButtonUp(0)){
				endPos = Input.mousePosition.x;
				swipe();
			}

		}
		
		// Slides right while x is still at or left of the target, and stops on the first frame
		// past it. It can therefore overshoot by up to 0.3; going from -17.9 to -10.4 takes about
		// 25 frames.
		if(front){
			if(Camera.main.transform.position.x <= bikePositions[currentIndex]){
				// This calls the int overload, which stores the bike at currentIndex in nextBike
				// for setBikeScale.
				getBike(currentIndex);
				setBikeScale(0.01f);
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + 0.3f,Camera.main.transform.position.y,Camera.main.transform.position.z);
			}
		}
		
		if(back){
			if(Camera.main.transform.position.x >= bikePositions[currentIndex]){
				getBike(currentIndex);
				setBikeScale(0.01f);
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x - 0.3f,Camera.main.transform.position.y,Camera.main.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Adds value to both counters on each call, but applies them only while xScale0 is at most
	/// 1.2. Starting from 1 in steps of 0.01, the bike grows for about 20 frames and then keeps the
	/// last applied size.
	/// </summary>
	void setBikeScale (float value){
		xScale0 += value;
		yScale0 += value;
		if(xScale0 <= 1.2f){ 
			nextBike.transform.localScale = new Vector3(xScale0,yScale0,1f);
		}
	}
	
	void getBike(int index){
		if(index >= 0){
			nextBike = getObject(index);
		}
	}
	
	/// <summary>
	/// Sets the selected bike to the full 1.2 scale at start. currentIndex must be 0 to 4, or the
	/// local nextBike stays null.
	/// </summary>
	void resizeBike(){
		
		GameObject nextBike = null;
		
		if(currentIndex == 0){
			nextBike = bike1;
		}
		
		if(currentIndex == 1){
			nextBike = bike2;
		}
		
		if(currentIndex == 2){
			nextBike = bike3;
		}
		
		if(currentIndex == 3){
			nextBike = bike4;
		}
		
		if(currentIndex == 4){
			nextBike = bike5;
		}
		
		nextBike.transform.localScale = new Vector3(1.2f,1.2f,1f);
		
	}

	/// <summary>
	/// Returns null for an index outside 0 to 4.
	/// </summary>
	GameObject getObject(int index){
		GameObject nextBike = null;
		
		if(index == 0){
			nextBike = bike1;
		}
		
		if(index == 1){
			nextBike = bike2;
		}
		
		if(index == 2){
			nextBike = bike3;
		}
		
		if(index == 3){
			nextBike = bike4;
		}
		
		if(index == 4){
			nextBike = bike5;
		}

		return nextBike;
	}
	
	void swipe(){
		// A swipe to the left brings the next bike, one to the right the previous; a tap does nothing.
		if(endPos < startPos){
			moveRight();
		}else if(endPos > startPos){
			moveLeft();
		}
	}
	
	/// <summary>
	/// Stops at index 0. The new index is saved at once, before the camera finishes sliding.
	/// </summary>
	void moveLeft(){
		if(currentIndex > 0){
			back = true;
			front = false;
			currentIndex -- ;

			saveBike(StaticVariables.bikeKey,currentIndex);
		}
	}
	
	/// <summary>
	/// Stops at index 4, the last entry in bikePositions.
	/// </summary>
	void moveRight(){
		if(currentIndex < 4){
			
			front = true;
			back = false;
			currentIndex ++ ;

			saveBike(StaticVariables.bikeKey,currentIndex);
		}
	}
	
	void getBikes(){
		int count = transform.childCount;
		
		for(int loop = 0; loop < count; loop ++){
			print("For loop: " + transform.GetChild(loop));
		}
	}

	void saveBike(string key,int value){
		PlayerPrefs.SetInt(key,value);
	}
	
	int getBike(string key){
		return PlayerPrefs.GetInt(key);
	}

	void addPointsInArray(){
		bikePositions[0]= -17.9f;
		bikePositions[1]= -10.4f;
		bikePositions[2]= -2.43f;
		bikePositions[3]= 5.54f;
		bikePositions[4]= 14.25f;
	}
}
