using UnityEngine;

/// <summary>
/// Added to each downloaded shark: its model plays the bite beside the swim.
/// </summary>
public class sharkAnimation : MonoBehaviour {

	public void setBiteAnim (AnimationClip bite) {
		Animation model = transform.GetChild(0).animation;
		model.AddClip(bite,"bite");
		model.Blend("bite");
	}
}
