using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attach this to your Object parent object
/// Instantiates the Asset Bundle when it is downloaded/cached
/// </summary>

[System.Serializable]
public class assetBundleInstantiate : MonoBehaviour
{
	public AnimationClip swimfwd;
	private string currentDisplayObject;
	private string currentDisplayType;
	public Transform currentSharkObj;
	private AssetBundle currentBundle;
	public Transform pivot;
	public Transform cam;
	public Transform nothingObject;
	
	private bool canDisplay;
	private bool hasInternet;
	
	public AnimationClip biteAnm;
	
	private bool loading;
		
	public Texture2D loadingImg1;
	public Texture2D loadingImg2;
	
	private float loadingTimer;
	
	//The IEnumerator to instantiate the asset bundles
	public virtual IEnumerator instantiateShark (string url, string oldType)
	{
		//If user has no internet, display no object
		if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable) {
			showNothing();
		}else{
			hasInternet = true;

			// The version number 10 is part of the cache key: the same URL with a higher number
			// downloads again instead of using the cached copy.
			WWW www = WWW.LoadFromCacheOrDownload (url,10);
			yield return www;
			// Cleared only after the download finishes, so OnGUI keeps cycling the loading images
			// for the whole wait.
			loading = false;
			//a failed download shows nothing
			if (www.assetBundle == null) {
				showNothing();
				yield break;
			}
				
			//instantiate after load completes
			GameObject theObject = GameObject.Instantiate(www.assetBundle.Load("Shark_Prefab")) as GameObject;
			//unload bundle after object is destroyed
			currentBundle = www.assetBundle;
			 
			theObject.transform.localScale = new Vector3(2,2,2);
			
			//play swim forward anim, after spawn
			theObject.transform.GetChild(0).animation.AddClip(swimfwd,"swim");
			theObject.transform.GetChild(0).animation.Play("swim");
			
			//set the animation for bite.. So it will play both animations
			theObject.AddComponent(typeof(sharkAnimation));
			theObject.GetComponent<sharkAnimation>().setBiteAnim(biteAnm);
			
			theObject.transform.parent = gameObject.transform;
			currentSharkObj = theObject.transform;
			// rotatePivot and rotatePivotRigid are exclusive modes: sharks use free rotation, buoy
			// and glider use the rigid pivot with water rendering.
			rotatePivot.rotateActive = true;
			rotatePivotRigid.rigidActive = false;
			// The pivot angle and its reset are kept when switching from one shark to another, so
			// the view does not jump.
			if(oldType!="shark"){
				pivot.rotation = Quaternion.Euler(10,110,-8);
			}
					
			cam.localPosition = new Vector3(0,.25f,-10);
			
			infoPointToggle.on = true;
			waterToggle.on = false;
			
			if(oldType!="shark"){
			
			pivot.GetComponent<rotatePivot>().resetRotation();
			}
		}
	}
	
	//Instantiate the buoy
	public virtual IEnumerator instantiateBuoy (string url)
	{
		//If user has no internet, display no object
		if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable) {
			showNothing();
		}else{
			hasInternet = true;
			WWW www = WWW.LoadFromCacheOrDownload (url,10);
			yield return www;
			loading = false;
			if (www.assetBundle == null) {
				showNothing();
				yield break;
			}
			
			//instantiate after load completes
			GameObject theObject = GameObject.Instantiate(www.assetBundle.Load("Buoy_Prefab"), new Vector3(0, .1f, 0), Quaternion.identity) as GameObject;
			//unload bundle after object is destroyed
			currentBundle = www.assetBundle;
			 
			theObject.transform.localScale = new Vector3(4,4,4);
			
			theObject.transform.parent = gameObject.transform;
			currentSharkObj = theObject.transform;
			
			//Set Layers of buoy to be the water rendered layer
			foreach(Transform ch in theObject.GetComponentsInChildren(typeof(Transform)))
				ch.gameObject.layer=11;
		
			
			rotatePivot.rotateActive = false;
			rotatePivotRigid.rigidActive = true;
			
			//infoPointToggle is not needed for the buoy, since no models are to be displayed
			infoPointToggle.on = false;
			waterToggle.on = true;
			
			//Water Rendering is enabled
			
			
			rotatePivotRigid.maxYPos = 10;
			// The buoy may go down to -200 and the glider only to -100; both start just above
			// zero, at 1.2 and 0.1.
			rotatePivotRigid.minYPos = -200;
			rotatePivotRigid.currentYPos = 1.2f;
			rotatePivotRigid.targetYPos = 1.2f;
			
			
			cam.localPosition = new Vector3(0,.1f,-10);
				
			pivot.GetComponent<rotatePivotRigid>().resetRotation();
		}
		
	
	}
	
	//If there is no buoy/shark to be displayed, SHOW NOTHING
	public virtual void showNothing(){
		// Marks no connection so OnGUI shows "No internet connection" instead of the no-model
		// message.
		hasInternet = false;
		canDisplay = false;
		loading = false;
		// The placeholder stands in as currentSharkObj so the next changeObject has something to
		// destroy.
		Transform s = Object.Instantiate(nothingObject) as Transform;
		s.transform.parent = transform;
		currentSharkObj = s.transform;
		rotatePivot.rotateActive = true;
		rotatePivotRigid.rigidActive = false;
		pivot.rotation = Quaternion.Euler(10,110,-8);
		cam.localPosition = new Vector3(0,.25f,-10);
		infoPointToggle.on = false;
		waterToggle.on = false;

		

	}
	
	
	//The IEnumerator to instantiate the WAVE GLIDER
	public virtual IEnumerator instantiateGlider (string url)
	{
		//If user has no internet, display no object
		if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable) {
			showNothing();
		}else{
			hasInternet = true;
			WWW www = WWW.LoadFromCacheOrDownload (url,10);
			yield return www;
			loading = false;
			if (www.assetBundle == null) {
				showNothing();
				yield break;
			}
				
			//instantiate after load completes
			GameObject theObject = GameObject.Instantiate(www.assetBundle.Load("WaveGlider_Prefab")) as GameObject;
			//unload bundle after object is destroyed
			currentBundle = www.assetBundle;
			theObject.transform.localScale = new Vector3(4,4,4);
			theObject.transform.parent = gameObject.transform;
		
			
			//Set Layers of buoy to be the water rendered layer
			foreach(Transform ch in theObject.GetComponentsInChildren(typeof(Transform)))
				ch.gameObject.layer=11;
		
			currentSharkObj = theObject.transform;
			rotatePivot.rotateActive = false;
			rotatePivotRigid.rigidActive = true;
			infoPointToggle.on = false;
			waterToggle.on = true;
			
			//Water Rendering is enabled
			
			
			rotatePivotRigid.maxYPos = 10;
			rotatePivotRigid.minYPos = -100;
			rotatePivotRigid.currentYPos = 0.1f;
			rotatePivotRigid.targetYPos = 0.1f;
			
			
			cam.localPosition = new Vector3(0,.1f,-10);
				
			pivot.GetComponent<rotatePivotRigid>().resetRotation();
		}
	}
	
	public virtual void sharkMode(){
		
	}
	
	public virtual void buoyMode(){
		
	}
	
	public virtual void gliderMode(){
		
	}
	
	//Change from Shark to buoy
	public virtual void changeObject (string newType, string newObject)
	{
		loadingTimer = 0;
		//a download still on its way is for the old setting: drop it
		StopAllCoroutines();
		
		//if there is an asset bundle needing to be unloaded, unload first		
		if(currentBundle!=null){
			// Unload(false) frees the bundle's data but leaves objects already made from it alive,
			// so the old model is destroyed separately below.
			currentBundle.Unload(false);
		}
		
		string oldType = currentDisplayType;
		currentDisplayType = newType;
		currentDisplayObject = newObject;
		
		// currentSharkObj must already be set here, since Awake's first call and every later call
		// destroy it; the placeholder or the previous model fills it, unless it was destroyed
		// while a download was on its way.
		if (currentSharkObj)
			Destroy (currentSharkObj.gameObject, 0f);
		
		// Only settings starting with "http" are downloaded; anything else, including an empty
		// string, shows the placeholder and the "No model currently available" message.
		if (newObject.StartsWith("http")) {
			loading = true;
			canDisplay = true;
			// An unrecognised type with a URL leaves loading true and no new object, so
			// currentSharkObj still refers to the destroyed one.
			if(newType=="shark"){
				sharkMode();
				StartCoroutine(instantiateShark (newObject,oldType));
			}else if(newType=="buoy"){
				buoyMode();
				StartCoroutine (instantiateBuoy (newObject));

			}else if(newType=="glider"){
				gliderMode();
				StartCoroutine (instantiateGlider (newObject));
				
			}
					
		} else {
			canDisplay = false;
			loading = false;
			
			Transform s = Object.Instantiate(nothingObject) as Transform;
			s.transform.parent = transform;
			currentSharkObj = s.transform;
			rotatePivot.rotateActive = true;
			rotatePivotRigid.rigidActive = false;
			pivot.rotation = Quaternion.Euler(10,110,-8);
			cam.localPosition = new Vector3(0,.25f,-10);
			infoPointToggle.on = false;
			waterToggle.on = false;
		}
	}
	
    public virtual void Update(){
		string newType = PlayerPrefs.GetString("displayType");
		string newObject = PlayerPrefs.GetString("displayObject");
		// Runs every frame: any change to either stored setting, from any source, rebuilds the
		// displayed object through changeObject.
		if(newType!=currentDisplayType ||newObject!=currentDisplayObject){
			changeObject(newType,newObject);
		}
		
		//FOR TESTING PURPOSES ONLY
		if(Input.GetKeyDown("a")){
			PlayerPrefs.SetString("displayType","glider");
			PlayerPrefs.SetString("displayObject","https://files.example/bundles/waveglider.assetBundle");
		}
		
		if(Input.GetKeyDown("b")){
			PlayerPrefs.SetString("displayType","shark");
			PlayerPrefs.SetString("displayObject","https://files.example/bundles/Chomp.assetBundle");
		}
		
		if(Input.GetKeyDown("c")){
			PlayerPrefs.SetString("displayType","buoy");
			PlayerPrefs.SetString("displayObject","https://files.example/bundles/Buoy.assetBundle");
		}
		
		if(Input.GetKeyDown("1")){
			PlayerPrefs.SetString("displayType","shark");
			PlayerPrefs.SetString("displayObject","https://files.example/bundles/Chomp.assetBundle");
		}
		
		if(Input.GetKeyDown("2")){
			PlayerPrefs.SetString("displayType","shark");
			PlayerPrefs.SetString("displayObject","https://files.example/bundles/MrBurns.assetBundle");
		}
		
		if(Input.GetKeyDown("3")){
			PlayerPrefs.SetString("displayType","shark");
			PlayerPrefs.SetString("displayObject","https://files.example/bundles/ScarGirl.assetBundle");
		}
		
		if(Input.GetKeyDown("4")){
			PlayerPrefs.SetString("displayType","shark");
			PlayerPrefs.SetString("displayObject","https://files.example/bundles/SharkFour.assetBundle");
		}
		
				
	}
	
	
    public virtual void Awake()
    {
		
			// Setting the fields and the stored settings to the same values keeps Update from
			// calling changeObject again on the first frame.
			currentDisplayType = "shark";
			PlayerPrefs.SetString("displayType","shark");
			currentDisplayObject = "http://media.example/unity/Chomp.assetBundle";
			PlayerPrefs.SetString("displayObject","http://media.example/unity/Chomp.assetBundle");
			canDisplay = true;
			
			// Called directly because no object exists yet and Update would see no difference.
			changeObject(currentDisplayType, currentDisplayObject);
    }
	
	
	//DISPLAY USER-MESSAGES
	public virtual void OnGUI(){
		
		if(!canDisplay){
			if(!hasInternet){
				// The box is 360 by 40 and centred by subtracting half its size from the screen
				// centre.
				GUI.Box (new Rect (Screen.width/2 - 180,Screen.height/2 - 20,360,40), "No internet connection");
			}else{
				GUI.Box(new Rect(Screen.width/2 - 180,Screen.height/2 - 20,360,40),"No model currently available");
			}
		}
		
		if(loading){
			// Advanced in OnGUI, which can run more than once per frame, so the animation may go
			// faster than real time.
			loadingTimer+=Time.deltaTime;
			// Loops between 0.75 and 2.25 seconds: 0.75–1.5 shows image 1 and 1.5–2.25 shows image
			// 2, so nothing is drawn for the first 0.75 seconds after a change.
			if(loadingTimer>=2.25f){
				//Loading Graphic
				loadingTimer = 0.75f;
			}
			if(loadingTimer>0.75f && loadingTimer <1.5f){
				GUI.DrawTexture(new Rect(Screen.width/2 - 128,Screen.height/2 - 64,256,128),loadingImg1,ScaleMode.StretchToFill);
			}else if(loadingTimer>=1.5f && loadingTimer <2.25f){
				GUI.DrawTexture(new Rect(Screen.width/2 - 128,Screen.height/2 - 64,256,128),loadingImg2,ScaleMode.StretchToFill);
			}
		}
		
		
		
	}
}
