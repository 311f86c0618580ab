using UnityEngine;

/// <summary>
/// A marker tied to a world point: tapping it moves the pivot and zooms the camera, then shows a
/// text box with a close button.
/// </summary>
public class infoPoint : MonoBehaviour {

	Transform pivot;
	Camera cam;

	bool active_;

	public Texture2D pointImage;
	public Texture2D closeImage;
	public string textBox;
	public GUISkin textBoxSkin;
	public Transform parentObj;
	public int windowHeight;

	public float targetZoom = 60.0f;

	Rect pointRect;
	Rect closeRect;
	Rect boxRect;
	GUIStyle buttonStyle;
	GUIStyle textBoxStyle;

	bool pressed = false;

	// Use this for initialization
	void Awake () {

		pivot = GameObject.Find("pivot").transform;
		cam = GameObject.Find("Main Camera").camera;

		buttonStyle = new GUIStyle();
		textBoxStyle = textBoxSkin.box;

		if (parentObj) {
			transform.parent = parentObj;
		}

	}

	void Update () {

		Vector3 canvasPos = cam.WorldToScreenPoint(transform.position);

		if (!active_) {
			//info point button rect
			pointRect = new Rect(canvasPos.x-16, Screen.height-canvasPos.y-16,32,32);
		} else {
			//close button rect
			closeRect = new Rect(canvasPos.x+155, Screen.height-canvasPos.y-100, 32,32);
			//text box rect
			boxRect = new Rect(canvasPos.x-150, Screen.height-canvasPos.y-100, 300, windowHeight);
		}

		//activate turns the toggle off, so an active point still takes the touch that closes it
		if(Input.touchCount == 1 && (infoPointToggle.on || active_)) {
			// Each touch acts once, since pressed resets only when there is not exactly one touch.
			if (!pressed) {
				pressed = true;
				if (!active_) {
						// Touch positions count from the bottom like canvasPos, and the hit area
						// is 42 pixels each way, wider than the button.
						if (Input.GetTouch(0).position.x < canvasPos.x+32+10) {
							if (Input.GetTouch(0).position.y < canvasPos.y +32+10) {
								if (Input.GetTouch(0).position.x > canvasPos.x-32-10) {
									if (Input.GetTouch(0).position.y > canvasPos.y -32-10) {
											activate();
									}
								}
							}
						}
				} else {
					// The close area spans -128 to +164 in x and ±128 in y around the point.
					if (Input.GetTouch(0).position.x < canvasPos.x+164) {
						if (Input.GetTouch(0).position.y < canvasPos.y +128) {
							if (Input.GetTouch(0).position.x > canvasPos.x-128) {
								if (Input.GetTouch(0).position.y > canvasPos.y -128) {
									deactivate ();
								}
							}
						}
					}
				}
			}
		} else {
			pressed = false;
		}
	}

	void activate () {
		//deactivate the infoPoint toggle
		infoPointToggle.on = false;
		
		active_ = true;
		//move pivot to point in space
		pivot.GetComponent<movePivot>().setTargetPos(transform.position);
		//zoom in
		cam.GetComponent<zoomCamera>().zoomTo(targetZoom);
	}

	void deactivate () {
		//reactivate the info point button
		infoPointToggle.on = true;
		
		active_ = false;
		//move pivot back to center
		pivot.GetComponent<movePivot>().setTargetPos(new Vector3(0,0,0));
		//zoom back out
		cam.GetComponent<zoomCamera>().zoomTo(60.0f);
	}

	void OnGUI () {

		if (!active_ && infoPointToggle.on) {
			if(GUI.Button(pointRect,pointImage,buttonStyle)) {
				activate();
			}
		} else {
			if (active_) {
				GUI.Box(boxRect,textBox,textBoxStyle);

				if(GUI.Button(closeRect,closeImage,buttonStyle)) {
					deactivate();
				}
			}
		}
	}
}
