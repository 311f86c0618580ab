using UnityEngine;
using System.Collections;

/// <summary>
/// Each frame it compares the "displayType" and "displayObject" PlayerPrefs with the values last
/// applied, and swaps the model when either differs.
/// </summary>
public class downloadShark : MonoBehaviour {
	private string currentDisplayType;
	private string currentDisplayObject;

	public Transform parentObject;
	public Transform currentSharkObject;
	public Transform nothingObj;
	private Transform newSharkObj;
	//told the seconds each download took
	public GameObject loadingObject;

	//info to pass to guiInfo
	string title; string subtitle;

	bool canDisplay = true;

	// Use this for initialization
	void Awake () {
		//setting defaults
		canDisplay = true;
		currentDisplayType = "shark";
		PlayerPrefs.SetString ("displayType", "shark");
		
		canDisplay = true;
		// This differs on purpose from the URL stored below, so the first Update sees a change and
		// starts the download.
		currentDisplayObject = "4";
		PlayerPrefs.SetString ("displayObject", "http://models.example/sharks/char.unity3d");

		currentSharkObject.localScale = new Vector3 (2,2,2);
	}
	
	// Update is called once per frame
	void Update () {
		string displayType = PlayerPrefs.GetString("displayType");
		string displayObject = PlayerPrefs.GetString("displayObject");

		if(displayType != currentDisplayType || displayObject != currentDisplayObject) {
			if (currentSharkObject != null) {
				// The old model is removed even when the new choice has nothing to show.
				Destroy(currentSharkObject.gameObject,0);
			}
			changeObject(displayType,displayObject); //destroy object, load another
		}


		if (Input.GetKeyDown("1")) {
			PlayerPrefs.SetString("displayObject","1");
		}

		if (Input.GetKeyDown("2")) {
			PlayerPrefs.SetString("displayObject","2");
		}

		if (Input.GetKeyDown("3")) {
			PlayerPrefs.SetString("displayObject","3");
		}

		if (Input.GetKeyDown("4")) {
			PlayerPrefs.SetString("displayObject","4");
		}

		if (Input.GetKeyDown("5")) {
			PlayerPrefs.SetString("displayObject","5");
		}

	}


	/// <summary>
	/// Waits for the download, then places the bundle's main asset at the origin as a Transform.
	/// </summary>
	IEnumerator StartDownload(string url) {
		float startTime = Time.time;
		WWW down = new WWW(url);
		yield return down;
			
		// a prefab's main asset is a GameObject; a failed download has no bundle
		AssetBundle bundle = down.assetBundle;
		Object made = bundle ? Instantiate(bundle.mainAsset,new Vector3(0,0,0),Quaternion.identity) : null;
		Transform theObject = made is GameObject ? ((GameObject)made).transform : made as Transform;
		//the made object stays, the bundle and download are freed
		if (bundle) bundle.Unload(false);
		down.Dispose();
		if (!theObject) {
			canDisplay = false;
			yield break;
		}
		print(theObject.name);

		applyChangesDownload(theObject);
		loadingObject.SendMessage("modelLoaded", Time.time - startTime);
	}

	void changeObject(string dT, string dO) {
		//a download still on its way is for the old setting: drop it
		StopAllCoroutines();
		currentDisplayType = dT; 
		currentDisplayObject = dO;

		if (dT == "shark") {
			canDisplay = true; //sharks start out as true
			// Only values starting with "http" are downloaded; the keys "1" to "5" fall through
			// and bring up the "No model" box.
			if (dO.StartsWith("http")) {
				print ("hey");
				StartCoroutine(StartDownload(dO));
				// These are passed to guiInfo only after the download finishes.
				title = " ";
				subtitle = " ";

			} else {
				canDisplay = false;
				newSharkObj = nothingObj;
				title = " ";
				subtitle = " ";
			}
		} else {
			canDisplay = false;
			newSharkObj = nothingObj;
			title = string.Empty;
			subtitle = string.Empty;
		}
	}


	/// <summary>
	/// Parent first, so the scale of 2 is relative to parentObject, matching the scale Awake gives
	/// the first model.
	/// </summary>
	void applyChangesDownload(Transform obj) {
		//send title and subtitle to guiInfo script
		guiInfo.title = title;
		guiInfo.subtitle = subtitle;

		obj.parent = parentObject;
		obj.localScale = new Vector3(2,2,2); 
		currentSharkObject = obj;

		setInfoPoints(canDisplay);
	}

	void setInfoPoints(bool on) {
		if (on) {
			infoPointToggle.on = true;
		} else {
			infoPointToggle.on = false;
		}
	}

	void OnGUI () {
		if (!canDisplay) {
			GUI.Box(new Rect(Screen.width/2-180,Screen.height/2-20,360,40),"No model currently available");
		}
	}
}
