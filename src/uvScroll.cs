/*
 * Sways the material's texture offset a little in a smooth loop.
 */
using UnityEngine;

public class uvScroll : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		renderer.material.mainTextureOffset = new Vector2(Mathf.Cos(Time.time/1.5f)/70, Mathf.Sin(Time.time)/80);  
	}
}
