using UnityEngine;

/// <summary>
/// vel is set in the Inspector; this class adds no per-frame behaviour.
/// </summary>
public class Bike_Move : MonoBehaviour {
	public float vel;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
