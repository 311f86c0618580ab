/*
 * Slides along negative world z, faster with larger offset, swaying sideways.
 */
using UnityEngine;

public class lightScroll : MonoBehaviour {

	public float offset;

	void Update () {
		transform.Translate(Mathf.Sin(Time.time+offset)/200,0,-Time.deltaTime*(offset/4+0.75f),Space.World);
	}
}
