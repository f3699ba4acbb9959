/*
 * On Escape, unless bike selection is open, plays this object's AudioSource and shows the exit
 * panel.
 */
using UnityEngine;

public class Menu_Escape : MonoBehaviour {
	public GameObject aboutDialog;
	public GameObject exitPanel;
	public GameObject bikeSelection;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && !bikeSelection.activeSelf){
			GetComponent<AudioSource>().Play();
			exitPanel.SetActive(true);
		}

	}
}
