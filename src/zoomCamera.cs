/*
 * Zooms the camera by easing its field of view toward a target that two-finger pinches, the
 * vertical axis and zoomTo set.
 */
using UnityEngine;

public class zoomCamera : MonoBehaviour {
	
	//zooming
	bool zooming;
	float oldTouchDistance, newTouchDistance;
	
	public float targetZoom = 60f;
	public float zoomStart = 55f;
	public float maxZoom = 70f;
	public float minZoom = 10f;
	public float zoomSpeed = 15f;
	
	void zoom (float amt) {
		targetZoom -= amt;
		targetZoom = Mathf.Clamp(targetZoom, minZoom, maxZoom);
	}
	
	public void zoomTo (float z) {
		// Unlike zoom, this skips the clamp, so any value is kept.
		targetZoom = z;
	}
	
	void Awake () {
		camera.fov = zoomStart;
	}
	
	void Update () {	
		//zooming
		if (Input.touchCount == 2) {
			//initialize zoom, get distance
			if (!zooming) {
				oldTouchDistance = Vector2.Distance( Input.GetTouch (0).position, Input.GetTouch (1).position);
				zooming = true;
			}
			
			//zoom!				
			newTouchDistance = Vector2.Distance (Input.GetTouch (0).position, Input.GetTouch (1).position);
			float zoomSensitivity = 10.0f;
			// Spreading the fingers 100 pixels apart lowers targetZoom by 10, narrowing the view.
			zoom ((newTouchDistance - oldTouchDistance) / zoomSensitivity);			
						
			//recalculate distance for next itration
			oldTouchDistance = Vector2.Distance (Input.GetTouch (0).position, Input.GetTouch (1).position);
		} else {
			zooming = false;
		}

		zoom (Input.GetAxis ("Vertical") * Time.deltaTime * zoomSpeed);
		
		// change the FOV
		float sensitivity = 10.0f;
		// Closes a share of the remaining gap each frame, so the view slows near the target.
		camera.fov = Mathf.Lerp (camera.fov, targetZoom, Time.deltaTime * sensitivity);
	}
}
