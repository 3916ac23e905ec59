/*
 * Runs a car selection screen. On start it loads the saved money and turns finished tracks 5, 10
 * and 15 into saved open flags for cars 2 to 4. It then clears the matching carLocked entries and
 * spawns the prefab for carIndex. Each OnGUI pass scales a 480 by 320 layout to the screen and
 * lets the arrow buttons cycle carIndex with wrap-around, replacing the spawned car each time. It
 * shows next only for an unlocked car and a lock notice otherwise. Next saves carIndex and loads
 * the loading scene; back loads the main menu.
 */
using UnityEngine;

public class changeCarScript : MonoBehaviour {
	
	//car array
	public GameObject[] cars;
	
	//car prices
	public int[] carPrices;
	
	//is the car locked
	public int[] carLocked;
	
	//current vehicle
	public GameObject currentVhicle;
	
	//general gui stuff
	public GUIStyle buttonLeft;
	public GUIStyle buttonRight;
	public GUIStyle buttons;
	public GUIStyle car2Locked;
	public GUIStyle car3Locked;
	public GUIStyle car4Locked;

	public GUITexture mainTexture;
	public Vector2 touchCoord;
	
	//which car is chosen
	public int carIndex = 0;
	
	//is touch start
	public bool isTouched = false;
	
	public string lockedCars = "";
	
	public bool isLocked = false;

	public int playerMoney;

	public GameObject neededMoneyText;

	public string division = " Division:";

	public GameObject circle;

	public bool isBuyMessage = false;

	public bool isNotEnough = false;
	
	void Start () {
	
		Time.timeScale = 1f;

	if (PlayerPrefs.HasKey ("playerMoney")) {
			playerMoney = PlayerPrefs.GetInt ("playerMoney");
		} else {
			playerMoney = 0;
		}
		
		//if track 5 is solved car 2 is unlocked
		if(PlayerPrefs.HasKey("track5"))
		{
			// Only the value 1 counts as solved, and open flags are set but never cleared here, so
			// an unlock persists.
			if(PlayerPrefs.GetInt("track5")==1)
			{
				PlayerPrefs.SetInt("car2open",1);
			}
		}
		
		if(PlayerPrefs.HasKey("track10"))
		{
			if(PlayerPrefs.GetInt("track10")==1)
			{
				PlayerPrefs.SetInt("car3open",1);
			}
		}
		
		if(PlayerPrefs.HasKey("track15"))
		{
			if(PlayerPrefs.GetInt("track15")==1)
			{
				PlayerPrefs.SetInt("car4open",1);
			}
		}
		
		//unlocking cars: car 2 reads car2open, and so on
		for(int a=1;a<carLocked.Length;a++)
		{
			// The loop starts at 1, so car 1 keeps its inspector value. GetInt gives 0 for a
			// missing key, which leaves that car locked; for example, a=2 reads car3open and
			// clears carLocked[2].
			if(PlayerPrefs.GetInt("car"+(a+1).ToString()+"open")==1)
			{
				carLocked[a] = 0;
			}
		}
		
		Vector3 texturePosition = mainTexture.transform.position;
		texturePosition.z = -8f;
		mainTexture.transform.position = texturePosition;
		
		// The inset is relative to the texture's position: with a height of 600 the bar spans y
		// 240 to 300 and the full screen width, centred on x.
		mainTexture.pixelInset = new Rect(-(Screen.width/2),((Screen.height/2) - Screen.height/10),Screen.width,Screen.height/10);
		
		// Prefab names are 1-based, so carIndex 0 loads Cars/car1RccPrefab; cars is used only for
		// its length, which bounds carIndex.
		currentVhicle = Instantiate(Resources.Load("Cars/car"+(carIndex+1).ToString ()+"RccPrefab",typeof(GameObject)),transform.position,transform.rotation) as GameObject;
		
		setCarParameters();
		
	}
	
	void Update()
	{
	
	}
	
	void OnGUI()
	{
		AutoResize(480.0f, 320.0f);
		
		//car picker
		if(GUI.Button(new Rect(20, 130, 30, 30),string.Empty,buttonLeft))
		{
			if(carIndex>0)
			{
				carIndex--;
			}
			else
			{
				// Stepping left from the first car wraps to the last.
				carIndex = cars.Length-1;
			}
			// The old instance is destroyed before the next one spawns, so only one car stands at
			// this spot.
			Destroy(currentVhicle);
			currentVhicle = Instantiate(Resources.Load("Cars/car"+(carIndex+1).ToString ()+"RccPrefab",typeof(GameObject)),transform.position,transform.rotation) as GameObject;
			setCarParameters();
		}
		
		if(GUI.Button(new Rect(430, 130, 30, 30),string.Empty,buttonRight))
		{
			if(carIndex<cars.Length-1)
			{
				carIndex++;
			}
			else
			{
				carIndex = 0;
			}
			Destroy(currentVhicle);
			currentVhicle = Instantiate(Resources.Load("Cars/car"+(carIndex+1).ToString ()+"RccPrefab",typeof(GameObject)),transform.position,transform.rotation) as GameObject;
			
			setCarParameters();
		}
		
		//back
		if(GUI.Button(new Rect(6,260,70,40),"back",buttons))
		{
			Prev();
		}
		//next car btn
			if(carLocked[carIndex]==0)
			{
				if(GUI.Button(new Rect(405,260,70,40),"next",buttons))
				{
					Next();
				}
			}
		
		//locked cars
		if(carLocked[carIndex]==1)
		{
			if(carIndex==1)
			{
				if(GUI.Button(new Rect(120, 80, 240, 160),"Car is locked Complete level 5 to unlock",car2Locked))
				{
				}
			}
			
			if(carIndex==2)
			{
				if(GUI.Button(new Rect(120, 80, 240, 160),"Car is locked Complete level 10 to unlock",car3Locked))
				{
				}
			}
			
			if(carIndex==3)
			{
				if(GUI.Button(new Rect(120, 80, 240, 160),"Car is locked Complete level 15 to unlock",car4Locked))
				{
				}
			}
		}

	}
	
	void AutoResize(float screenWidth, float screenHeight)
	{
		// For example, a 960 by 640 screen gives a scale of 2, so the rect at (430,130) draws at
		// (860,260).
		Vector3 resizeScale = new Vector3 (Screen.width / screenWidth, Screen.height / screenHeight,1);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,resizeScale);
	}
	
	void FixedUpdate()
	{

	}
	
	public void setCarParameters()
	{
	}
	
	public void RotateCar()
	{
		// The circle and the car each turn one degree about Y per call, so the caller sets the
		// rate.
		circle.transform.Rotate(0,1,0);
		
		currentVhicle.transform.Rotate(0,1,0);
	}
	
	public void ChangeCar()
	{
	}
	
	public void Next()
	{
		PlayerPrefs.SetInt("carIndex",carIndex);
		
		Application.LoadLevelAsync("loading");
	}
	
	public void Prev()
	{
		Application.LoadLevel("mainMenu");
	}
}
