using UnityEngine;

/// <summary>
/// Put on an always-active object: shows the water exactly while on is true.
/// </summary>
public class waterToggle : MonoBehaviour {

	public static bool on = false;
	public GameObject water;

	void Update () {
		water.active = on;
	}
}
