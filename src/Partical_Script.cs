/*
 * Sets the renderer sorting order of this particle system to 8 when it starts, so it draws above
 * sprites with lower orders.
 */
using UnityEngine;

public class Partical_Script : MonoBehaviour {

	void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 8;
	}

	void Update () {
	
	}

}
