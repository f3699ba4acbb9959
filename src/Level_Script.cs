/*
 * Sets up a level when its prefab starts: it resumes time, removes objects tagged Partical, fills
 * StaticVariables.totalCoin and levelTime from fixed per-level tables, publishes camLimit as the
 * camera end point and forces landscape. Each frame it keeps the first AudioSource playing only
 * while StaticVariables.isBikeIdol is set and the game is not paused. It stops that sound on
 * isBikeBlast, and pauses the game on Escape by zeroing timeScale and raising the pause flags.
 */
using UnityEngine;

public class Level_Script : MonoBehaviour {

	public float camLimit;
	
	public AudioSource[] sounds;

    private AudioSource audio1;
    
    private AudioSource audio2;

	private GameObject[] particalObject;

	/// <summary>
	/// True while audio1 has been started by the idle logic; it keeps Play from restarting the clip
	/// every frame.
	/// </summary>
	private bool runOnce;
	
	private bool runOnce2;

    private GameObject[] pauseButtonObj;

	void Start () {
		
		Time.timeScale = 1;

        destroyParticales();

		calulateCoin();
		
		calculateTime();
		
		StaticVariables.cameraEndPoint = camLimit;

		Screen.orientation =  ScreenOrientation.Landscape;
		
		// The object needs at least two AudioSource components, or indexing sounds[1] throws. This
		// also replaces whatever the inspector assigned to sounds.
		sounds = GetComponents<AudioSource>();
		
		audio1 = sounds[0];
		
		audio2 = sounds[1];
	}

	void Update () {
		if(StaticVariables.isBikeIdol){
			if(!StaticVariables.isPause){
				if(!runOnce){
					audio1.Play();
					runOnce = true;
				}
			}else{
				audio1.Stop();
				runOnce = false;
			}
		}else{
			// When idle ends, the sound is stopped once and the flag is cleared, so the next idle
			// phase can start it again.
			if(runOnce == true){
				audio1.Stop();
				runOnce = false;
			}
		}

		// Checked after the idle logic, so a blast silences audio1 even if the idle branch started
		// it this same frame.
		if(StaticVariables.isBikeBlast){
			audio1.Stop();
		}

		if(colliderBody_Script.isPlayerDestroy){
			colliderBody_Script.isPlayerDestroy = false;
		}
		
		// Escape only stops time and raises the flags. Resuming is not handled in this class.
		if(Input.GetKeyUp(KeyCode.Escape)){
			Time.timeScale = 0;
			StaticVariables.pusDialog = true;
			StaticVariables.isPause = true;
		}
	
	}
	
	/// <summary>
	/// Levels outside 1 to 15 leave totalCoin at whatever value it already held.
	/// </summary>
	void calulateCoin(){
		
		if(StaticVariables.levelNo == 1)StaticVariables.totalCoin = 13;
		if(StaticVariables.levelNo == 2)StaticVariables.totalCoin = 13;
		if(StaticVariables.levelNo == 3)StaticVariables.totalCoin = 13;
		if(StaticVariables.levelNo == 4)StaticVariables.totalCoin = 13;
		if(StaticVariables.levelNo == 5)StaticVariables.totalCoin = 14;
		if(StaticVariables.levelNo == 6)StaticVariables.totalCoin = 14;
		if(StaticVariables.levelNo == 7)StaticVariables.totalCoin = 14;
		if(StaticVariables.levelNo == 8)StaticVariables.totalCoin = 14;
		if(StaticVariables.levelNo == 9)StaticVariables.totalCoin = 14;
		if(StaticVariables.levelNo == 10)StaticVariables.totalCoin = 26;
		if(StaticVariables.levelNo == 11)StaticVariables.totalCoin = 26;
		if(StaticVariables.levelNo == 12)StaticVariables.totalCoin = 48;
		if(StaticVariables.levelNo == 13)StaticVariables.totalCoin = 27;
		if(StaticVariables.levelNo == 14)StaticVariables.totalCoin = 41;
		if(StaticVariables.levelNo == 15)StaticVariables.totalCoin = 48;
	}
	
	/// <summary>
	/// Like calulateCoin, it leaves levels outside 1 to 15 unchanged; e.g. level 5 gets 41, and
	/// levels 7 to 15 all get 45.
	/// </summary>
	void calculateTime(){
		
		if(StaticVariables.levelNo == 1)StaticVariables.levelTime = 17;
		if(StaticVariables.levelNo == 2)StaticVariables.levelTime = 16;
		if(StaticVariables.levelNo == 3)StaticVariables.levelTime = 24;
		if(StaticVariables.levelNo == 4)StaticVariables.levelTime = 26;
		if(StaticVariables.levelNo == 5)StaticVariables.levelTime = 41;
		if(StaticVariables.levelNo == 6)StaticVariables.levelTime = 42;
		if(StaticVariables.levelNo == 7)StaticVariables.levelTime = 45;
		if(StaticVariables.levelNo == 8)StaticVariables.levelTime = 45;
		if(StaticVariables.levelNo == 9)StaticVariables.levelTime = 45;
		if(StaticVariables.levelNo == 10)StaticVariables.levelTime = 45;
		if(StaticVariables.levelNo == 11)StaticVariables.levelTime = 45;
		if(StaticVariables.levelNo == 12)StaticVariables.levelTime = 45;
		if(StaticVariables.levelNo == 13)StaticVariables.levelTime = 45;
		if(StaticVariables.levelNo == 14)StaticVariables.levelTime = 45;
		if(StaticVariables.levelNo == 15)StaticVariables.levelTime = 45;
	}

	/// <summary>
	/// Runs first in Start, so every object tagged Partical that exists when the level starts is
	/// destroyed.
	/// </summary>
	void destroyParticales(){
		particalObject = GameObject.FindGameObjectsWithTag("Partical");
		for(int loop = 0; loop < particalObject.Length; loop++){
			Destroy(particalObject[loop]);
		}
	}

    void destroyPauseButton()
    {
        pauseButtonObj = GameObject.FindGameObjectsWithTag("PauseButton");
        for (int i = 0; i < pauseButtonObj.Length; i++)
        {
            Destroy(pauseButtonObj[i]);
        }
    }
}
