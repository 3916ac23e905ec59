/*
 * Draws the main menu on a 480 by 320 layout scaled to the real screen; Play and Options show the
 * loading effect and load the garage or options scene, and the exit button shows an interstitial
 * ad before quitting. Start first resets time scale and fills the screen with the background
 * texture.
 */
using UnityEngine;

public class mainMenuScript : MonoBehaviour {
	public GUITexture mainTexture;
	public GUIStyle buttons;
	public GUIStyle exitButton;
	public Vector2 touchCoord;
	public bool isTouched;
	public string lockedCars;
	public GameObject loadingEffect;

	void Start () {
		Time.timeScale = 1;
		Vector3 texturePosition = mainTexture.transform.position;
		texturePosition.z = -8.0f;
		mainTexture.transform.position = texturePosition;
		mainTexture.pixelInset = new Rect(-(Screen.width /2),-(Screen.height/2),Screen.width,Screen.height);
		loadingEffect.SetActive(false);
	}

	void OnGUI () {

		AutoResize(480, 320);
		if(GUI.Button(new Rect(310,205,160,40),"Play",buttons)) {
			PlayerPrefs.SetInt("isFreeRide",0);
			loadingEffect.SetActive(true);
			Application.LoadLevel("garage");
		}
		if(GUI.Button(new Rect(310,265,160,40),"Options",buttons)) {
			loadingEffect.SetActive(true);
			Application.LoadLevel("options");
		}
		if(GUI.Button(new Rect(440,10,40,40),"",exitButton)) {
            // Diplay Admob Interstitial Ad
            AdmobAd.Instance().ShowInterstitialAd();

			Application.Quit();
		}


	}

	void AutoResize(float screenWidth, float screenHeight){
		// Calculate the scaling matrix
		Vector3 scale = new Vector3(Screen.width /screenWidth, Screen.height / screenHeight, 1.0f);
		// For a 960x640 screen the scale is (2, 2), so the Play button at 310,205 draws at
		// 620,410.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
	}
	// Update is called once per frame
	void Update () {
	}
}
