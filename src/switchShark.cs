using UnityEngine;
using System.Collections;

public class switchShark : MonoBehaviour
{
	private string currentDisplayType;
	private string currentDisplayObject;
	public Transform parentObject;
	public Transform currentSharkObject;
	public Transform nothingObj;
	public Transform shark1Obj;
	public Transform shark2Obj;
	public Transform shark3Obj;
	public Transform shark4Obj;
	private Transform newSharkObj;
	private string title;
	private string subtitle;
	
	private bool canDisplay = true;
	
	IEnumerator StartDownload(string url) {
		var down = new WWW (url);
		yield return down;
		// a prefab's main asset is a GameObject; a failed download has no bundle
		var bundle = down.assetBundle;
		var made = bundle ? Instantiate(bundle.mainAsset) : null;
		var theObject = made is GameObject ? ((GameObject)made).transform : made as Transform;
		//the made object stays, the bundle and download are freed
		if (bundle) bundle.Unload(false);
		down.Dispose();
		if (!theObject) {
			canDisplay = false;
			newSharkObj = nothingObj;
			applyChangesBuiltin();
			yield break;
		}
		newSharkObj = theObject;
		applyChangesDownload();
	}
	
	void changeObject (string dT, string dO) {
		//a download still on its way is for the old setting: drop it
		StopAllCoroutines();
		currentDisplayType = dT;
		currentDisplayObject = dO;
		
		bool web = false;
		
		if (dT == "shark" ) {
			canDisplay = true;
			if (dO == "1") {
				newSharkObj = shark1Obj;
				title = "Ned Carver";
				subtitle = "Great White Shark";
			}
			else if (dO == "2") {
				newSharkObj = shark2Obj;
				title = "Mr. Burns";
				subtitle = "Great White Shark";
			}
			else if (dO == "3") {
				newSharkObj = shark3Obj;
				title = "Scargirl";
				subtitle = "Great White Shark";
			}
			else if (dO == "4") {
				newSharkObj = shark4Obj;
				title = "Chomp";
				subtitle = "Great White Shark";
			}
			else if (dO.StartsWith("http")) {
				web = true;
				// The download runs as a coroutine, so the swap happens later in
				// applyChangesDownload rather than below.
				StartCoroutine(StartDownload(dO));
				title = " ";
				subtitle = " ";
			}
			else {
				// Unknown object ids, including "5" from the keys, show the empty object and the
				// "No model" box.
				canDisplay = false;
				newSharkObj = nothingObj;
				title = " ";
				subtitle = " ";
			}
		}
		else {
			canDisplay = false;
				newSharkObj = nothingObj;
				title = string.Empty;
				subtitle = string.Empty;
		}
		// A web load skips the built-in swap; the old shark stays until the download completes.
		if (!web) {
			applyChangesBuiltin();
		}
	}
	
	/// <summary>
	/// The downloaded object is already instantiated, so it is reparented directly instead of
	/// copied like the built-in prefabs.
	/// </summary>
	void applyChangesDownload() {
		//update gui display info
		guiInfo.title = title;
		guiInfo.subtitle = subtitle;
		//first destroy current shark
		Destroy(currentSharkObject.gameObject,0f);
		//create new one
		newSharkObj.parent = parentObject;
		newSharkObj.localScale = new Vector3(2,2,2);
		//set current shark object to new one
		currentSharkObject = newSharkObj;
		//info points set correctly
		setInfoPoints(canDisplay);
	}
	
	void applyChangesBuiltin() {
		//update gui display info
		guiInfo.title = title;
		guiInfo.subtitle = subtitle;
		//first destroy current shark
		Destroy(currentSharkObject.gameObject,0f);
		//create new one
		var newObject = Instantiate(newSharkObj, new Vector3(0,0,0), Quaternion.identity) as Transform;
		newObject.parent = parentObject;
		newObject.localScale = new Vector3(2,2,2);
		//set current shark object to new one
		currentSharkObject = newObject;
		//info points set correctly
		setInfoPoints(canDisplay);
	}
	
	void setInfoPoints (bool on) {
		if (on) {
			infoPointToggle.on = true;
		}
		else {
			infoPointToggle.on = false;
		}
	}
	
	void Awake () {
		// Writing the same values into PlayerPrefs that the fields hold keeps the first Update
		// from seeing a change and swapping the scene shark.
		canDisplay = true;	//so no annoying flash
		currentDisplayType = "shark";
		PlayerPrefs.SetString("displayType", "shark");
		canDisplay = true;
		currentDisplayObject = "4";
		PlayerPrefs.SetString("displayObject", "4");
		
		currentSharkObject.localScale = new Vector3(2,2,2);
	}
	
	void Update () {
		//if PlayerPrefs have changed
		var pType = PlayerPrefs.GetString("displayType");
		var pObj = PlayerPrefs.GetString("displayObject");
		
		// PlayerPrefs acts as the switching channel: anything that writes displayType or
		// displayObject triggers a swap on the next frame.
		if (pType != currentDisplayType || pObj != currentDisplayObject) {
			changeObject(pType, pObj);
		}
		
		//change with keys
		if (Input.GetKeyDown("1")) {
			PlayerPrefs.SetString ("displayObject", "1");
		}
		if (Input.GetKeyDown("2")) {
			PlayerPrefs.SetString ("displayObject", "2");
		}
		if (Input.GetKeyDown("3")) {
			PlayerPrefs.SetString ("displayObject", "3");
		}
		if (Input.GetKeyDown("4")) {
			PlayerPrefs.SetString ("displayObject", "4");
		}
		if (Input.GetKeyDown("5")) {
			PlayerPrefs.SetString ("displayObject", "5");
		}
	}
	
	void OnGUI () {
		if (!canDisplay) {
			GUI.Box (new Rect (Screen.width/2-180, Screen.height/2-20, 360, 40), "No model currently available");
		}
	}
}
