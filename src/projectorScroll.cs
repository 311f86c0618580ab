/*
 * Scrolls along negative z in a loop between loopStartZ and loopEndZ.
 */
using UnityEngine;

public class projectorScroll : MonoBehaviour {

	public float speed;
	public float loopStartZ;
	public float loopEndZ;

	void Update () {
		Vector3 pos = transform.position;

		if (pos.z < loopEndZ) {
			// Carries overshoot: end -10, start 10, z -10.5 becomes 9.5.
			transform.position = new Vector3(pos.x, pos.y, loopStartZ+(pos.z - loopEndZ));
		}

		pos = transform.position;
		transform.position = new Vector3(pos.x, pos.y, pos.z-Time.deltaTime*speed);
	}
}
