using UnityEngine;

/// <summary>
/// A one-finger drag turns the pivot: sideways about the world's up axis, up and down tilts it.
/// </summary>
public class rotatePivot : MonoBehaviour {

	public static bool rotateActive = true;
	public float speed = 0.25f; //degrees per pixel

	Quaternion startRotation;
	float turn;
	float tilt;

	void Awake () {
		resetRotation();
	}

	//drags start again from the present rotation
	public void resetRotation () {
		startRotation = transform.rotation;
		turn = 0;
		tilt = 0;
	}

	void Update () {
		if (rotateActive && Input.touchCount == 1) {
			Vector2 drag = Input.GetTouch(0).deltaPosition;
			turn += drag.x * speed;
			tilt += drag.y * speed;
			transform.rotation = Quaternion.Euler(0,turn,0) * startRotation * Quaternion.Euler(tilt,0,0);
		}
	}
}
