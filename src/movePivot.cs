using UnityEngine;

public class movePivot : MonoBehaviour {

	Vector3 targetPos;
	public float lerpSpeed = 10;

	public void setTargetPos (Vector3 tp) {
		targetPos = tp;
	}

	void Update () {
		//keep transforming pivot position
		// Moves deltaTime*lerpSpeed of the remaining distance each frame, for example about 17% at
		// 60 fps with speed 10, easing in; Lerp clamps this at 1, which snaps.
		transform.position = Vector3.Lerp(transform.position,targetPos,Time.deltaTime*lerpSpeed);
	}
}
