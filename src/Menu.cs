using UnityEngine;

/// <summary>
/// This holds UI button hooks for race, bike, about and exit.
/// </summary>
public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	public void raceBtnScript(){
	}
	public void bikeBtnScript(){
	}
	public void aboutBtnScript(){
	}
	public void exitBtnScript(){
	}
}
