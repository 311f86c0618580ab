using UnityEngine;

public class fader : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Starts opaque black, and Update takes deltaTime off alpha, so it fades out in about one
		// second.
		renderer.material.color = Color.black;
	}
	
	// Update is called once per frame
	void Update () {

		if (renderer.material.color.a > 0)
			renderer.material.color = new Color (0,0,0,renderer.material.color.a-Time.deltaTime);
	
	}
}
