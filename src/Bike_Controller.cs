/*
 * Controls the player's bike body: it tilts the bike from device acceleration on Android and
 * iPhone, or from arrow-key torque elsewhere, detects flips from its rotation, and makes it jump.
 * Jump input is caught in Update and applied as a force in FixedUpdate through the jump flag.
 * StaticVariables.grounded, which a road trigger sets, gates each jump. Each detected flip raises
 * a counter and shows an animated, scaling "+N For Flip" text. Steering stops once
 * StaticVariables.isLevelClear or isBikeBlast is set.
 */
using UnityEngine;
using System.Collections;

public class Bike_Controller : MonoBehaviour {
	
	public GUIText text;
	public GameObject playerObj;
	private int counter=0;
	private bool runOnce=false;
	private float jumpForce=1100;
	private int accelerationSpeed=350;
	private bool jump=false;
	private bool isHalfComp=false;
	private int index;
	private bool grounded;
	private float total=0,flipsForward=0,flipsBackward=0;
	RuntimePlatform platform=Application.platform;	
	// Use this for initialization
	void Start () {
		// The saved bike index under StaticVariables.bikeKey picks the sprite resource, so index 2
		// loads "nb2"; the transform is published for the camera to follow.
		index=getBike(StaticVariables.bikeKey);
		gameObject.GetComponent <SpriteRenderer>().sprite=Resources.Load("nb"+index,typeof(Sprite)) as Sprite;
		StaticVariables.camFellowBody=transform;
		text.text="";
	}
	
	// Update is called once per frame
	void Update () {
		if(platform==RuntimePlatform.Android || platform==RuntimePlatform.IPhonePlayer){
			if(!StaticVariables.isLevelClear && !StaticVariables.isBikeBlast){
				if(accelerationSpeed*Input.acceleration.x>-0.5||accelerationSpeed*Input.acceleration.x<0.5){
					// Tilt sets the angular velocity directly: an acceleration.x of 0.2 gives -350
					// * 0.2 = -70 degrees per second.
					GetComponent<Rigidbody2D>().angularVelocity=-accelerationSpeed*Input.acceleration.x;
				}
			}
		}else{
			if(!StaticVariables.isLevelClear && !StaticVariables.isBikeBlast){
				if(Input.GetKey(KeyCode.LeftArrow)){
					GetComponent<Rigidbody2D>().AddTorque(50);
				}else if ( Input.GetKey(KeyCode.RightArrow)){
					GetComponent<Rigidbody2D>().AddTorque(-50);
				}else{
					// With no arrow held, a small constant torque of 0.5 still applies.
					GetComponent<Rigidbody2D>().AddTorque(0.5f);
				}
			}
		}
		//INDICATOR
		if(GetComponent<Rigidbody2D>().transform.localRotation.z>-0.1){
			if(GetComponent<Rigidbody2D>().transform.localRotation.z<0.1 ){
				runOnce=false;
			}
		}
		// |z| > 0.9 means rotated past about 128 degrees, at least half way over.
		if(GetComponent<Rigidbody2D>().transform.localRotation.z>0.9f || GetComponent<Rigidbody2D>().transform.localRotation.z<-0.9f){
			isHalfComp=true;
		}
		
		// A flip scores when the bike comes back within about 5.7 degrees of level after being
		// half over; both ranges exclude z of exactly 0, and clearing isHalfComp makes one
		// half-turn score only once.
		if((GetComponent<Rigidbody2D>().transform.localRotation.z<0.05 && GetComponent<Rigidbody2D>().transform.localRotation.z>0) || (GetComponent<Rigidbody2D>().transform.localRotation.z>-0.05 && GetComponent<Rigidbody2D>().transform.localRotation.z<0) ){
			if(isHalfComp && !StaticVariables.isBikeBlast){
				isHalfComp=false;
				if(!runOnce){
					runOnce=true;
					counter=counter+1;
					
					// counter is the running flip count, so the third flip shows "+300 For Flip".
					text.text="+"+counter*100+" For Flip";
					Vector3 oldPos=text.transform.localPosition;
					// The text jumps 4 units up, and iTween eases it back to its saved local
					// position over one second.
					text.transform.Translate(0.0f,4f,0.0f);
					iTween.MoveTo(text.gameObject,iTween.Hash("position",oldPos,"time",1.0,"isLocal",true,"easetype",iTween.EaseType.easeInOutBack));
					StartCoroutine(StartFading());
				}
			}
		}
		if(Input.GetButtonDown("Jump")  && StaticVariables.grounded){
			jump=true;
			// grounded is cleared here, so another jump waits until the road trigger sets it
			// again.
			StaticVariables.grounded=false;
		}
		
	}
	private int getBike(string key){
		return PlayerPrefs.GetInt(key);
	}
	void FixedUpdate(){
		
		if (jump) {
			// Applied in the physics step as a one-off upward world force of 1100, then the flag
			// is cleared so it fires once.
			GetComponent<Rigidbody2D>().AddForce(new Vector2 (0, jumpForce));
			jump=false;
		}
		
	}
	/// <summary>
	/// The font grows over 0.5 s, holds for 0.5 s, shrinks over 0.5 s, and then the text is
	/// cleared.
	/// </summary>
	IEnumerator StartFading(){
		yield return StartCoroutine(Fade(0f,7f,0.5f));
		yield return new WaitForSeconds (0.5f);
		yield return StartCoroutine(Fade(7f,0f,0.5f));
		text.text="";
	}
	IEnumerator Fade(float startLevel, float endLevel, float time) {
		float speed = 1.0f/time;
		for (float t = 0.0f; t < 1.0; t += Time.deltaTime*speed) {
			float a = Mathf.Lerp(startLevel,endLevel,t);
			// 500*a/50 equals 10*a, so a from 0 to 7 gives font sizes 0 to 70; t advances by frame
			// time divided by the duration.
			text.fontSize=(int)(500*a/50);
			yield return 0;
		}
	}
	IEnumerator removeText(){
		yield return new WaitForSeconds(1f);
		text.text="";
	}
}
