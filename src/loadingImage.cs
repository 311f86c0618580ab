using UnityEngine;

public class loadingImage : MonoBehaviour {

	public Texture2D loadingTex1;
	public Texture2D loadingTex2;
	public bool tex = false;

	public float timer;

	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		float animationSpeed = 0.320f; //0.32 seconds
		
		if (timer > animationSpeed) {
			// Resetting to 0 drops the overshoot, so each swap takes a little over 0.32 seconds.
			timer = 0;
			tex = !tex; //toggle between textures
			if (tex) {
				guiTexture.texture = loadingTex1;
			} else {
				guiTexture.texture = loadingTex2;
			}
		} //end if
	} //end update

	void modelLoaded (float time) {
		guiText.text = "Model loaded in: "+time.ToString()+" seconds.";
		// Only the texture is hidden; Update keeps toggling it.
		guiTexture.enabled = false;
	}
}
