/*
 * Spins at speed degrees per second about one axis, in the chosen space.
 */
using UnityEngine;

public class rotate : MonoBehaviour {

	public float speed;
	public int axis;
	public Space space;
	
	// Update is called once per frame
	void Update () {
		if (axis == 0) {
			transform.Rotate(speed*Time.deltaTime,0,0,space);
		} else if (axis == 1) {
			transform.Rotate(0,speed*Time.deltaTime,0,space);
		} else {
			// Any axis besides 0 or 1 falls through to z.
			transform.Rotate(0,0,speed*Time.deltaTime,space);
		}
	}
}
