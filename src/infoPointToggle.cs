using UnityEngine;

/// <summary>
/// Whether the info points are shown; the first shark shows them.
/// </summary>
public class infoPointToggle : MonoBehaviour {

	public static bool on = true;
}
