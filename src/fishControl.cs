/*
 * Swims the fish after a point circling (0,0,9); pressing k hides it and reopens spawnFishy's
 * single spawn.
 */
using UnityEngine;

public class fishControl : MonoBehaviour {

	Vector3 fishTargetPos;
	float fishSpeed = 3.0f;
	float circleSize = 4.0f;

	void killFish () {
		spawnFishy.canSpawn = true;
		gameObject.active = false;
	}
	
	// Update is called once per frame
	void Update () {

		// Radius 4, two radians a second.
		fishTargetPos = new Vector3(Mathf.Sin(Time.time*2)*circleSize,0,9+Mathf.Cos(Time.time*2)*circleSize);
		transform.LookAt(fishTargetPos);
		
		transform.Translate(0,0,Time.deltaTime*fishSpeed,Space.Self);
		
		if (Input.GetKeyDown("k")) {
			killFish();
		}

	}
}
