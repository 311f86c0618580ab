using UnityEngine;

/// <summary>
/// For the buoy and the wave glider: a one-finger drag turns the pivot about the up axis only,
/// and a vertical drag moves it up and down along the model.
/// </summary>
public class rotatePivotRigid : MonoBehaviour {

	public static bool rigidActive = false;
	public static float maxYPos;
	public static float minYPos;
	public static float currentYPos;
	public static float targetYPos;

	public float speed = 0.25f; //degrees per pixel
	public float ySpeed = 0.25f; //units per pixel
	public float ease = 5;

	float startTurn;
	float turn;

	void Awake () {
		//the heading the pivot faces at start
		Vector3 forward = transform.rotation * new Vector3(0,0,1);
		startTurn = Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
	}

	//no tilt, facing its start
	public void resetRotation () {
		turn = startTurn;
		transform.rotation = Quaternion.Euler(0,turn,0);
	}

	void Update () {
		if (!rigidActive) {
			return;
		}
		if (Input.touchCount == 1) {
			Vector2 drag = Input.GetTouch(0).deltaPosition;
			turn += drag.x * speed;
			targetYPos = Mathf.Clamp(targetYPos + drag.y * ySpeed, minYPos, maxYPos);
			transform.rotation = Quaternion.Euler(0,turn,0);
		}
		currentYPos = Mathf.Lerp(currentYPos, targetYPos, Time.deltaTime * ease);
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x, currentYPos, pos.z);
	}
}
