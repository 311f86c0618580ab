/*
 * Shows a bottom-left button that reactivates the fish at spawnPos; canSpawn allows one fish until
 * fishControl.killFish sets it back.
 */
using UnityEngine;

public class spawnFishy : MonoBehaviour {
	public Transform fishy;
	public Texture2D fishyButton;
	public Vector3 spawnPos;
	Rect buttonPos = new Rect(4,Screen.height-68,64,64);

	public static bool canSpawn = true;

	void spawnFish() {
		if (canSpawn) {
			fishy.gameObject.active = true;
			fishy.position = spawnPos;
			canSpawn = false;
		}
	}

	void OnGUI () {
		if (GUI.Button(buttonPos,fishyButton)) {
			spawnFish();
		}
	}
}
