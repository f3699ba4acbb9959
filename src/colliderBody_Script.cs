/*
 * A behaviour with no per-object logic; it only carries one static flag shared across the game.
 */
using UnityEngine;

public class colliderBody_Script : MonoBehaviour {

	public static bool isPlayerDestroy;
}
