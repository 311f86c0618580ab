/*
 * Draws the static title and subtitle, which downloadShark overwrites, as white text over a black
 * copy two pixels lower.
 */
using UnityEngine;

public class guiInfo : MonoBehaviour {

	public Font bigFont;
	public Font smallFont;

	public static string title = "Chomp";
	public static string subtitle = "Great White Shark";


	void OnGUI () {
		GUIStyle labelStyle= new GUIStyle();
		labelStyle.alignment= TextAnchor.UpperLeft;
		labelStyle.normal.textColor= Color.black;
	
		//black shadow
		labelStyle.font = bigFont;
		// Shadow pass first, so the white labels drawn later, two pixels higher, sit on top.
		GUI.Label(new Rect(18,18,500,60),title,labelStyle);

		labelStyle.font = smallFont;
		GUI.Label(new Rect(18,50,500,60),subtitle,labelStyle);

		//white main text
		labelStyle.normal.textColor = Color.white;
			
		labelStyle.font = bigFont;
		GUI.Label(new Rect(18,16,500,60),title,labelStyle);

		labelStyle.font = smallFont;
		GUI.Label(new Rect(18,48,500,60),subtitle,labelStyle);
	}
}
