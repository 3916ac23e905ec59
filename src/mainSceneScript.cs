/*
 * Runs one round of a car combat and racing scene. Start reads the saved settings from
 * PlayerPrefs, spawns the player's car and the bot cars from Resources prefabs at the spawn
 * points, fills each bot's target list and sizes the touch controls and HUD texts to the screen.
 * Update keeps the minimap camera over the player, hides the controls once they are disabled and
 * runs the countdown that lets every car start. FixedUpdate works out the place from how many bots
 * have died and, once per round, decides win or loss for the current gameMode, pays money into
 * PlayerPrefs and shows the result texture. OnGUI draws the pause, restart, garage and reset
 * buttons and pushes the game-over state to the camera and the input, all coordinated through
 * isGameOver, isEnableControls, isPaused and Time.timeScale.
 */
using UnityEngine;
using System.Collections.Generic;
public class mainSceneScript : MonoBehaviour
{
    public Skidmarks skidmarks;
    float timeFromDisableControls = 100000000f;
    /// <summary>
    /// Filled in Start with exactly one bot per index; later loops read bots[0] to
    /// bots[botsCount-1] and need that many entries.
    /// </summary>
    public List<GameObject> bots = new List<GameObject>();
    /// <summary>
    /// Dropped to 1 in Start when gameMode is 4.
    /// </summary>
    public int botsCount=4;
    public GameObject currentVhicle;
    public GameObject camera;
    /// <summary>
    /// Rebuilt every FixedUpdate as botsCount+1 minus the number of dead bots, so 1 means every bot
    /// is dead; the player's own death never changes it.
    /// </summary>
    public int place;
    public int currentVehicleIndex;
    /// <summary>
    /// Spawn points: index 0 is the player's, 1 to botsCount are the bots' in modes below 4, and
    /// index 2 is the single bot's in mode 4, so the array needs at least botsCount+1 entries.
    /// </summary>
    public GameObject[] playerResps;
    public GameObject[] botCars;
    public GameObject start;
    public GameObject finish;
    public Vector2 Acc;
    public GUITexture buttonGo;
    public GUITexture buttonUp;
    public GUITexture buttonDown;
    public GUITexture buttonLeft;
    public GUITexture buttonRight;
    public GUITexture buttonHandBrake;
    public GUITexture buttonRocket;
    public GUITexture buttonMinigun;
    public GUITexture healthBar;
    public GUITexture healthBarColor = new GUITexture();
    public GUIStyle buttonPause;
    public GUIStyle buttonReset;
    public GUIStyle buttons;
    public GUIStyle pauseStyle;
  
    public GUITexture pausedMenu;
    public GUITexture playerLoose;
    public GUITexture playerWin;
    public GUITexture secondPlace;
    public GUITexture thirdPlace;
    public GUITexture playerLooseEng;
    public GUITexture playerWinEng;
    public GUITexture secondPlaceEng;
    public GUITexture thirdPlaceEng;
    public GUIText fivePoints;
    public GUIText roundMoneyText;
    public GUIText currentMoney;
    public GUIText lapsCount;
    public GUIText multiplyDisplay;
    public GUIText countDownText;
    public int careerProgress;
    public int careerMode;
    public int maxLaps = 3;
    public bool isPaused = false;
    public bool isMap = false;
    public bool isPressed = false;
    public bool isLow = false;
    /// <summary>
    /// Once false, enableControls hides every touch button each frame; nothing in this class sets
    /// it back to true.
    /// </summary>
    public bool isEnableControls = true;
    public float startTime;
    public float gameTime;
    /// <summary>
    /// Only 0 and 1 select a set of result textures and an OnGUI branch; any other value draws no
    /// GUI at all.
    /// </summary>
    public int isEnglish = 1;
  
    public bool isLoose = false;
    public bool isWin = false;
    /// <summary>
    /// Guards the place count and all result checks in FixedUpdate, so each round's payout and
    /// careerProgress bump happen only once.
    /// </summary>
    public bool isGameOver = false;
    public float timeToWin;
    public string nextTrack;
    private float timeToCloseReward;
    public GameObject minimapCamera;
    private int gameMode;
    /// <summary>
    /// Holds the seconds left in the timed gameMode 1 round, not the time since it began.
    /// </summary>
    private float timeFromStart;
    public int stuntReward = 0;
    public bool isPointTriggerTouch = false;
    public GUIText stuntRewardText;
    public bool isDisableControlsTriggerTouch = false;

    /// <summary>
    /// Time.time of the last car reset; the reset button only appears after a cooldown measured
    /// from this value.
    /// </summary>
    private float resetTimeout = 0.0f;

    // Use this for initialization
    void Start()
    {
        // Time.timeScale carries across scene loads, so a scene reached while paused would
        // otherwise stay frozen.
        Time.timeScale = 1;
  
        // GetInt returns 0 for a missing key, so the field default of 1 is replaced by 0 on a
        // fresh install.
        isEnglish = PlayerPrefs.GetInt("isEnglish");
        if (PlayerPrefs.HasKey("gameMode"))
        {

            gameMode = PlayerPrefs.GetInt("gameMode");

        }

        // Mode 4 is a one-on-one round: only a single bot is spawned, at playerResps[2].
        if(gameMode==4)
        {
            botsCount=1;
        }
		
		// Asks for an interstitial ad early; the restart, garage and reset buttons call
		// ShowInterstitialAd later.
		AdmobAd.Instance().LoadInterstitialAd(true);
    
        // The player starts in last place, e.g. 4 bots give place 5.
        place=botsCount+1;

        if (!PlayerPrefs.HasKey("carIndex")) {
            PlayerPrefs.SetInt("carIndex", 0);
        }
            currentVehicleIndex = PlayerPrefs.GetInt("carIndex");
  
      playerLooseEng.gameObject.SetActive(false);
      playerWinEng.gameObject.SetActive(false);
      secondPlaceEng.gameObject.SetActive(false);
      thirdPlaceEng.gameObject.SetActive(false);
      careerProgress=PlayerPrefs.GetInt("careerProgress");
      careerMode=PlayerPrefs.GetInt("careerMode");

 
	// The prefab path is built from the 1-based car number, e.g. carIndex 2 loads
	// "Cars/car3RccPrefab" at spawn point 0.
	currentVhicle = Instantiate(Resources.Load("Cars/car"+(currentVehicleIndex+1).ToString()+"RccPrefab", typeof(GameObject)), playerResps[0].transform.position, playerResps[0].transform.rotation) as GameObject;
	// The player's marker is green, while every bot's marker is set to red.
	currentVhicle.GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.green;
	
	currentVhicle.GetComponent<CarControl>().currentWaypointObject = start;
	currentVhicle.GetComponent<GetMobileInput>().human=true;
	currentVhicle.GetComponent<CarControl>().human=true;
	camera.transform.position=currentVhicle.transform.position;
	camera.GetComponent<CarCameras>().target=currentVhicle.transform;
	camera.transform.position=currentVhicle.transform.position;
	// The saved draw distance is used when present; otherwise the far clip plane is 200.
	if(PlayerPrefs.HasKey("cameraFar"))
		camera.GetComponent<Camera>().farClipPlane=PlayerPrefs.GetFloat("cameraFar");
	else
		camera.GetComponent<Camera>().farClipPlane=200;
	
	// A saved value of 0 removes the steering buttons and switches the input away from buttons; 1
	// or a missing key leaves them as they are.
	if(PlayerPrefs.HasKey("isButtons")){
		if(PlayerPrefs.GetInt("isButtons")==0){
			buttonLeft.gameObject.SetActive (false);
			buttonRight.gameObject.SetActive (false);
			currentVhicle.GetComponent<GetMobileInput>().isButtons=false;
		}else if(PlayerPrefs.GetInt("isButtons")==1){}
	}

	// Modes 0 to 3 spawn botsCount bots; mode 4, and any value above it, takes the single-bot
	// branch below.
	if(gameMode<4){

	int currentWaypointNumber=0;

	// careerMode must be 0 or 1 here, because each branch adds one bot per i and the loops further
	// down index bots[i] for every i.
	for (int i=0; i< botsCount; i++) {
		// In free play the opponent cars follow the player's car index. With 4 bots, index 0-2
		// gives cars 1-4, 3-7 gives cars 2-5, and above 7 gives cars 9-12.
		if(careerMode==0)
		{
			if(currentVehicleIndex<3)
			{
				// Bot i goes to spawn point i+1 and is linked to the scene object named by its
				// 1-based number, e.g. i=0 uses "bot1health".
				bots.Add(Instantiate(Resources.Load("Cars/car"+(i+1).ToString()+"RccPrefab",typeof(GameObject)),playerResps[i+1].transform.position,playerResps[i+1].transform.rotation) as GameObject);
				bots[i].GetComponent<CarControl>().human=false;
	    		bots[i].GetComponent<GetMobileInput>().human=false;
				bots[i].GetComponent<CarControl>().carHealth = GameObject.Find("bot" + (i + 1).ToString() + "health");
				bots[i].GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.red;
			}
			if(currentVehicleIndex<8 && currentVehicleIndex>2)
			{
				bots.Add(Instantiate(Resources.Load("Cars/car"+(i+2).ToString()+"RccPrefab",typeof(GameObject)),playerResps[i+1].transform.position,playerResps[i+1].transform.rotation) as GameObject);
				bots[i].GetComponent<CarControl>().human=false;
    			bots[i].GetComponent<GetMobileInput>().human=false;
				bots[i].GetComponent<CarControl>().carHealth = GameObject.Find("bot" + (i + 1).ToString() + "health");
				bots[i].GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.red;
			}
			if(currentVehicleIndex>7)
			{
				bots.Add(Instantiate(Resources.Load("Cars/car"+(i+9).ToString()+"RccPrefab",typeof(GameObject)),playerResps[i+1].transform.position,playerResps[i+1].transform.rotation) as GameObject);
				bots[i].GetComponent<CarControl>().human=false;
    			bots[i].GetComponent<GetMobileInput>().human=false;
				bots[i].GetComponent<CarControl>().carHealth = GameObject.Find("bot" + (i + 1).ToString() + "health");
				bots[i].GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.red;
			}
		}

		// Here the opponents follow careerProgress and not the player's car; the three ranges
		// (below 20, 20 to 29, 30 and up) don't overlap, so bots[i] is always the bot just added.
		if(careerMode==1)
		{
			//at first 20 levels VERY SIMPLE RACE. We trying to teach player to control the car. cars: 1,2,3,4
			if(careerProgress<20)
			{
				bots.Add(Instantiate(Resources.Load("Cars/car"+(i+1).ToString()+"RccPrefab",typeof(GameObject)),playerResps[i+1].transform.position,playerResps[i+1].transform.rotation) as GameObject);
				bots[i].GetComponent<CarControl>().human=false;
				bots[i].GetComponent<GetMobileInput>().human=false;
				bots[i].GetComponent<CarControl>().carHealth = GameObject.Find("bot" + (i + 1).ToString() + "health");
				bots[i].GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.red;
			}
			//at every 10 levels, car bumbs, SIMPLE RACE cars: 5,6,7,8
			if(careerProgress<30 && careerProgress>19)
			{
				bots.Add(Instantiate(Resources.Load("Cars/car"+(i+5).ToString()+"RccPrefab",typeof(GameObject)),playerResps[i+1].transform.position,playerResps[i+1].transform.rotation) as GameObject);
				bots[i].GetComponent<CarControl>().human=false;
				bots[i].GetComponent<GetMobileInput>().human=false;
				bots[i].GetComponent<CarControl>().carHealth = GameObject.Find("bot" + (i + 1).ToString() + "health");
				bots[i].GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.red;
			}

			//at every 10 levels, car bumbs, MEDIUM RACE cars: 9,10,11,12
			if(careerProgress>29)
			{
				bots.Add(Instantiate(Resources.Load("Cars/car"+(i+9).ToString()+"RccPrefab",typeof(GameObject)),playerResps[i+1].transform.position,playerResps[i+1].transform.rotation) as GameObject);
				bots[i].GetComponent<CarControl>().human=false;
				bots[i].GetComponent<GetMobileInput>().human=false;
				bots[i].GetComponent<CarControl>().carHealth = GameObject.Find("bot" + (i + 1).ToString() + "health");
				bots[i].GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.red;
			}

		}
	}

	}else

		{

		// The lone opponent follows the player's car index: 0 to 3 load car4Prefab, 4 to 7
		// car8Prefab and 8 or more car12Prefab.
		if(currentVehicleIndex<4){
		bots.Add(Instantiate(Resources.Load("Cars/car4Prefab",typeof(GameObject)),playerResps[2].transform.position,playerResps[2].transform.rotation) as GameObject);
		}
		if(currentVehicleIndex<8 && currentVehicleIndex>3){
		bots.Add(Instantiate(Resources.Load("Cars/car8Prefab",typeof(GameObject)),playerResps[2].transform.position,playerResps[2].transform.rotation) as GameObject);
		}
		if(currentVehicleIndex>7){
		bots.Add(Instantiate(Resources.Load("Cars/car12Prefab",typeof(GameObject)),playerResps[2].transform.position,playerResps[2].transform.rotation) as GameObject);
		}
			// The single bot gets the same AI flags, health link and red marker that the bots
			// spawned in the loop above receive.
			bots[0].GetComponent<CarControl>().human=false;
			bots[0].GetComponent<GetMobileInput>().human=false;
			bots[0].GetComponent<CarControl>().carHealth = GameObject.Find("bot1health");
			bots[0].GetComponent<CarControl>().marker.GetComponent<Renderer>().material.color=Color.red;

		}

	// Each bot's target list gets the player, then every other bot, then the player again, so with
	// 4 bots it grows by 5 entries and in mode 4 by 2 (the player twice).
	for (int i=0; i<botsCount; i++) {
	bots[i].GetComponent<CarControl>().target.Add(currentVhicle);
		for(int j=0; j<botsCount; j++){

			if(i!=j){

				bots[i].GetComponent<CarControl>().target.Add(bots[j]);

			}

		}
	bots[i].GetComponent<CarControl>().target.Add(currentVhicle);
	}

	
	// Every known mode sets waypoint 0 and turns off randomTargets; mode 1 also blanks
	// multiplyDisplay, which its countdown fills again after 4 seconds.
	for (int i=0; i<botsCount; i++) {

		if(gameMode==0) {
			bots[i].GetComponent<CarControl>().currentWaypoint = 0;
			bots[i].GetComponent<CarControl>().randomTargets=false;
		}
		if(gameMode==1) {
			bots[i].GetComponent<CarControl>().currentWaypoint = 0;
			bots[i].GetComponent<CarControl>().randomTargets=false;
			multiplyDisplay.text=string.Empty;
		}
		if(gameMode==2) {
			bots[i].GetComponent<CarControl>().currentWaypoint = 0;
			bots[i].GetComponent<CarControl>().randomTargets=false;
		}

			if(gameMode==3) {
			bots[i].GetComponent<CarControl>().currentWaypoint = 0;
			bots[i].GetComponent<CarControl>().randomTargets=false;
		}
		if(gameMode==4) {
			bots[i].GetComponent<CarControl>().currentWaypoint = 0;
			bots[i].GetComponent<CarControl>().randomTargets=false;
		}
			// This overwrites the waypoint set above with the int Random.Range, whose upper bound
			// is exclusive, so with 5 targets it picks 0 to 4.
			bots[i].GetComponent<CarControl>().currentWaypoint = Random.Range(0,bots[i].GetComponent<CarControl>().target.Count);
	}
			
		

		// Only the z of this position is changed, near the end of Start.
		Vector3 healthBarPos=healthBar.transform.position;

	
		
		// Screen sizes are ints, so these are integer divisions, and the insets are offsets from
		// each texture's transform position; on 1280x720 buttonUp gets x 640-182-42=416, y
		// -360+64=-296 and a size of 256x256.
		buttonGo.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
		buttonUp.pixelInset = new Rect(Screen.width/2  -  Screen.width/7  -  Screen.width/30, -Screen.height/2+Screen.width/20  ,Screen.width/5,Screen.width/5);     
		buttonDown.pixelInset = new Rect(Screen.width/2  -  Screen.width/7*2  -  Screen.width/30, -Screen.height/2+Screen.width/20 ,Screen.width/7,Screen.width/7);
		buttonLeft.pixelInset = new Rect(-Screen.width/2  +Screen.width/20,  -Screen.height/2+Screen.width/20 ,Screen.width/7,Screen.width/7);
		buttonRight.pixelInset = new Rect(-Screen.width/2  +Screen.width/20   + Screen.width/7, -Screen.height/2+Screen.width/20 ,Screen.width/7,Screen.width/7);
		buttonHandBrake.pixelInset = new Rect(Screen.width/2-Screen.width/15-Screen.width/30, -Screen.height/30 ,Screen.width/12,Screen.width/12);
		buttonRocket.pixelInset = new Rect(Screen.width/2  -  Screen.width/7*3  -  Screen.width/30, -Screen.height/2+Screen.width/20 ,Screen.width/12,Screen.width/12);
		buttonMinigun.pixelInset = new Rect(Screen.width/2  -  Screen.width/7*4  -  Screen.width/30, -Screen.height/2+Screen.width/20 ,Screen.width/12,Screen.width/12);

		// The weapon buttons start hidden, and nothing in this class turns them on.
		buttonRocket.gameObject.SetActive(false);
		buttonMinigun.gameObject.SetActive(false);



		// Hands these textures to the player's input component, which reads the touches on them.
		currentVhicle.GetComponent<GetMobileInput>().throttleButton=buttonUp;
		currentVhicle.GetComponent<GetMobileInput>().brakeButton=buttonDown;
		currentVhicle.GetComponent<GetMobileInput>().leftButton=buttonLeft;
		currentVhicle.GetComponent<GetMobileInput>().rightButton=buttonRight;
		currentVhicle.GetComponent<GetMobileInput>().handbrakeButton=buttonHandBrake;

	// Offsets and font sizes scale with the screen so the HUD keeps its layout on any resolution.
	fivePoints.pixelOffset=new Vector2(Screen.width/4,Screen.height/4);
	fivePoints.fontSize=Screen.height/12;
		

	roundMoneyText.pixelOffset=new Vector2(Screen.width/2.5f,Screen.height/4);
	roundMoneyText.fontSize=Screen.height/10;
	// Stays hidden until a round result writes the bonus into it.
	roundMoneyText.gameObject.SetActive(false);

	currentMoney.pixelOffset=new Vector2(-Screen.width/4,Screen.height/2.6f);
	currentMoney.fontSize=Screen.height/10;

	lapsCount.pixelOffset=new Vector2(-Screen.width/4,Screen.height/2.8f);
	lapsCount.fontSize=Screen.height/15;

	multiplyDisplay.pixelOffset=new Vector2(-Screen.width/4,Screen.height/3.5f);
	multiplyDisplay.fontSize=Screen.height/15;

	stuntRewardText.pixelOffset=new Vector2(0,0);
	stuntRewardText.fontSize=Screen.height/7;
	stuntRewardText.gameObject.SetActive(false);

	countDownText.pixelOffset=new Vector2(0,Screen.height/5);
	countDownText.fontSize=Screen.height/7;


	// multiplyDisplay shows the countdown in mode 1, the damage percentage in mode 2 and the kill
	// count in mode 3; modes 0 and 4 hide it.
	if(gameMode==0)
	{
		currentMoney.gameObject.SetActive(true);
		multiplyDisplay.gameObject.SetActive(false);
	}else if(gameMode==1)
	{
		currentMoney.gameObject.SetActive(true);
		multiplyDisplay.gameObject.SetActive(true);
		lapsCount.gameObject.SetActive(false);
	}else if(gameMode==2)
	{
		currentMoney.gameObject.SetActive(true);
		multiplyDisplay.gameObject.SetActive(true);
		lapsCount.gameObject.SetActive(false);
	}else if(gameMode==3)
	{
		currentMoney.gameObject.SetActive(true);
		multiplyDisplay.gameObject.SetActive(true);
		lapsCount.gameObject.SetActive(false);
	}else if(gameMode==4)
	{
		currentMoney.gameObject.SetActive(true);
		multiplyDisplay.gameObject.SetActive(false);
		lapsCount.gameObject.SetActive(false);
	}

	// Sets the health bar's z to -1 and writes the position back.
	healthBarPos.z=-1f;
    healthBar.transform.position=healthBarPos;
	healthBar.pixelInset = new Rect(Screen.width/50,Screen.height/2 - Screen.height/4.9f,Screen.width/3 ,Screen.width/20);
    // The coloured bar starts with zero width; FixedUpdate widens it as the car loses hit points.
    healthBarColor.pixelInset = new Rect(Screen.width/50,Screen.height/2 - Screen.height/4.9f,0,Screen.width/30);
    
	pausedMenu.pixelInset=new Rect(Screen.width/2,Screen.height/2,0,0);

	// This runs after the mode block, which may have turned the money counter on, so with
	// careerMode 0 it always ends up hidden.
	if(careerMode==0)
		currentMoney.gameObject.SetActive(false);
    }
    /// <summary>
    /// While fivePoints is hidden, the timestamp keeps following Time.time; once it shows, the
    /// stamp stays at its last hidden tick, so it closes after more than 2 seconds. FixedUpdate
    /// calls it each physics step.
    /// </summary>
    void disableRewardMessages()
    {
        if (!fivePoints.gameObject.activeSelf) { timeToCloseReward = Time.time; }
        if (fivePoints.gameObject.activeSelf && Time.time - timeToCloseReward > 2) { fivePoints.gameObject.SetActive(false); }
    }
	// Update is called once per frame
	void Update ()
	{
		// Keeps the minimap camera 100 units above the player, looking straight down and turning
		// with the car's yaw.
		minimapCamera.transform.position=new Vector3(currentVhicle.transform.position.x, currentVhicle.transform.position.y+100,currentVhicle.transform.position.z);
		minimapCamera.transform.rotation=Quaternion.Euler(90,currentVhicle.transform.localRotation.eulerAngles.y,currentVhicle.transform.rotation.eulerAngles.z); // rotate the camera in world co-ordinates

         
			getCarAlife();
			startFinish();
		enableControls();
        countDown();
    }
    /// <summary>
    /// Uses Time.timeSinceLevelLoad, which is scaled time, so pausing also stops the countdown; an
    /// exact whole second matches no branch and leaves the text as it was for that frame.
    /// </summary>
    void countDown()
    {
        if (Time.timeSinceLevelLoad > 1 && Time.timeSinceLevelLoad < 2)
        {
            countDownText.text="3";
        }
        else if (Time.timeSinceLevelLoad > 2 && Time.timeSinceLevelLoad < 3)
        {
            countDownText.text="2";
        }
        else if (Time.timeSinceLevelLoad > 3 && Time.timeSinceLevelLoad < 4)
        {
            countDownText.text="1";
        }
        else if (Time.timeSinceLevelLoad > 4 && Time.timeSinceLevelLoad < 5)
        {
            // Throughout the 4 to 5 second window the start flags are set again every frame on the
            // player and on every bot.
            countDownText.text="GO!!!";
			currentVhicle.GetComponent<GetMobileInput>().isGameStart=true;
			currentVhicle.GetComponent<CarControl>().isGameStart =true;
			
			for (int i=0; i<botsCount; i++) {
				bots[i].GetComponent<GetMobileInput>().isGameStart = true ;
				bots[i].GetComponent<CarControl>().isGameStart =true;
			}
        }
        else if ((Time.timeSinceLevelLoad < 1)|| (Time.timeSinceLevelLoad > 5 && Time.timeSinceLevelLoad < 6))
        {
            // After 6 seconds no branch runs, so the blank text written here stays.
            countDownText.text="";
        }
    }
	
    /// <summary>
    /// Runs every frame, so a button re-enabled elsewhere is hidden again as long as
    /// isEnableControls is false.
    /// </summary>
    void enableControls()
    {
        if (!isEnableControls)
        {
            buttonGo.gameObject.SetActive(false);
            buttonUp.gameObject.SetActive(false);
            buttonDown.gameObject.SetActive(false);
            buttonLeft.gameObject.SetActive(false);
            buttonRight.gameObject.SetActive(false);
            buttonHandBrake.gameObject.SetActive(false);
            buttonMinigun.gameObject.SetActive(false);
            buttonRocket.gameObject.SetActive(false);
            
        }
    }
    void displayStutntPoints()
    {
        if (isPointTriggerTouch){
            isEnableControls = false;
            stuntRewardText.text = "Reward: " + stuntReward.ToString()+"$";
            if(!stuntRewardText.gameObject.activeSelf) { PlayerPrefs.SetInt("playerMoney",PlayerPrefs.GetInt("playerMoney")+ stuntReward); }
            stuntRewardText.gameObject.SetActive(true);
        }
    }
    void displayPlace()
    {
       
    }
	void FixedUpdate(){
        disableRewardMessages();
        // The width grows with damage: on a 1280-wide screen the full width is 400, and at 750 hit
        // points it is 400*(1000-750)/1000=100; hitPoints is not clamped here.
        healthBarColor.pixelInset = new Rect(Screen.width / 35, Screen.height / 2 - Screen.height / 5.2f, (Screen.width / 3.2f) *(1000-currentVhicle.GetComponent<CarControl>().hitPoints)/1000, Screen.width / 30);
		// Reset on every step, and the count below is skipped after game over, so from then on
		// place reads botsCount+1.
		place=botsCount+1;
		
		if(!isGameOver){
		for (int i=0; i< botsCount; i++) {
			if(!bots[i].GetComponent<CarControl>().isAlife)
			{
				place--;
			}
		}
		}
			if(!isGameOver){
				// Mode 0 ends when the player dies or every bot is dead; all four place branches
				// do the same thing, ending the round and turning off controls, with no payout or
				// result texture.
				if((!currentVhicle.GetComponent<CarControl>().isAlife && gameMode==0) || (place==1 && gameMode==0))
				{
				if(place>3)
				{
					isGameOver=true;
					isEnableControls=false;
				}

				if(place==3)
				{
					isGameOver=true;
					isEnableControls=false;
				}

				if(place==2)
				{
					isGameOver=true;
					isEnableControls=false;
				}

				if(place==1)
				{
					isGameOver=true;
					isEnableControls=false;
				}
				}

				// The timer starts with the "GO!!!" at 4 seconds, so the round lasts 100 seconds;
				// at timeSinceLevelLoad 54, 100-54+4 gives 50 left.
				if(gameMode==1 && Time.timeSinceLevelLoad>4){
					timeFromStart=100-Time.timeSinceLevelLoad+4;
					multiplyDisplay.text=(Mathf.Round(timeFromStart)).ToString();
					    // Surviving until the timer reaches 0 wins; in career mode 1 the player
					    // gets 150 plus roundMoney, and careerProgress goes up by one.
					    if (timeFromStart<=0  && currentVhicle.GetComponent<CarControl>().isAlife){
								if(isEnglish==0){
					 				 playerWin.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
					 				 playerWin.gameObject.SetActive(true);
								}
								if(isEnglish==1){
									playerWinEng.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
									playerWinEng.gameObject.SetActive(true);
								}
								if(careerMode==1){
						 			 PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+150);
									 PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
									 roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
									 roundMoneyText.gameObject.SetActive(true);
                                     PlayerPrefs.SetInt("careerProgress", PlayerPrefs.GetInt("careerProgress")+1);
								}
								// This branch hides the buttons directly; OnGUI's game-over block
								// then sets isEnableControls to false.
								isGameOver=true;
								buttonGo.gameObject.SetActive(false);
								buttonUp.gameObject.SetActive(false);
								buttonDown.gameObject.SetActive(false);
								buttonLeft.gameObject.SetActive(false);
								buttonRight.gameObject.SetActive(false);
		
						}
					// Dying before the timer ends loses, and in career mode 1 only roundMoney is
					// paid.
					if(timeFromStart>0 && !currentVhicle.GetComponent<CarControl>().isAlife){
								if(isEnglish==0){
									 playerLoose.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
					 				 playerLoose.gameObject.SetActive(true);
								}
								if(isEnglish==1){
									playerLooseEng.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
									playerLooseEng.gameObject.SetActive(true);
								}
								if(careerMode==1){
									 PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
									 roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
									 roundMoneyText.gameObject.SetActive(true);
								}
								isGameOver=true;
								isEnableControls=false;
		
						}
				}

			           
				// Mode 2 ends when the player dies or every bot is dead; it is a win only above
				// 2000 total damage, which OnGUI shows as 200%, so 1500 damage (150%) is a loss.
				if(gameMode==2 && ( !currentVhicle.GetComponent<CarControl>().isAlife || place==1)){
					if(currentVhicle.GetComponent<CarControl>().totalAppliedDamage>2000)
					{if(isEnglish==0){
							playerWin.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
							playerWin.gameObject.SetActive(true);
						}
							if(isEnglish==1){
								playerWinEng.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerWinEng.gameObject.SetActive(true);
							}
							 // In this mode the win and the loss pay out only when careerMode is 1.
							 if(careerMode==1){
								PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+150);
								PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								PlayerPrefs.SetInt("playerScore", PlayerPrefs.GetInt("playerScore")+5);
								roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								roundMoneyText.gameObject.SetActive(true);
                                PlayerPrefs.SetInt("careerProgress", PlayerPrefs.GetInt("careerProgress")+1);
							}
								isGameOver=true;
								isEnableControls=false;
					}else
						{if(isEnglish==0){
					 			 playerLoose.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
					 			 playerLoose.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerLooseEng.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLooseEng.gameObject.SetActive(true);
							}
							if(careerMode==1){
								 PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
								 roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
								 roundMoneyText.gameObject.SetActive(true);
							}
								isGameOver=true;
								isEnableControls=false;
						}
			
				}

			// Mode 3 wins with at least 2 kills, matching the "/2" display; here the payout runs
			// when careerMode is 0.
			if(gameMode==3 && ( !currentVhicle.GetComponent<CarControl>().isAlife || place==1)){
				if(currentVhicle.GetComponent<CarControl>().killedEnemies>1)
					{if(isEnglish==0){
					 		playerWin.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
					 		playerWin.gameObject.SetActive(true);
						}
						if(isEnglish==1){
							playerWinEng.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
							playerWinEng.gameObject.SetActive(true);
						}
						if(careerMode==0){
							PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+150);
							PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
							PlayerPrefs.SetInt("playerScore", PlayerPrefs.GetInt("playerScore")+5);
							roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
							roundMoneyText.gameObject.SetActive(true);
							PlayerPrefs.SetInt("careerProgress", PlayerPrefs.GetInt("careerProgress")+1);
						}
							isGameOver=true;
							isEnableControls=false;
				}else
					{if(isEnglish==0){
					 		playerLoose.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
					 		playerLoose.gameObject.SetActive(true);
						}
						if(isEnglish==1){
							playerLooseEng.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
							playerLooseEng.gameObject.SetActive(true);
						}
				if(careerMode == 0)
					{
						 PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+currentVhicle.GetComponent<CarControl>().roundMoney);
						 roundMoneyText.text="Bonus: +"+currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
						 roundMoneyText.gameObject.SetActive(true);
					}
						isGameOver=true;
						isEnableControls=false;
				}
			
			}


			// In mode 4 the single bot's death gives place 1, so the player wins even if both cars
			// die in the same step.
			if(gameMode==4 && (!currentVhicle.GetComponent<CarControl>().isAlife || place==1)){
					if(place==1)
					{

						if(isEnglish==0){
							playerWin.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
							playerWin.gameObject.SetActive(true);
						}
						if(isEnglish==1){
							playerWinEng.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
							playerWinEng.gameObject.SetActive(true);
						}
						 // Win rewards are the 150 base, plus roundMoney, plus 5 score and one
						 // careerProgress step, paid only when careerMode is 0.
						 if (careerMode == 0)
						 {
							 PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney") + 150);
							 PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney") + currentVhicle.GetComponent<CarControl>().roundMoney);
							 PlayerPrefs.SetInt("playerScore", PlayerPrefs.GetInt("playerScore") + 5);
							 roundMoneyText.text = "Bonus: +" + currentVhicle.GetComponent<CarControl>().roundMoney.ToString() + "$";
							 roundMoneyText.gameObject.SetActive(true);
							 PlayerPrefs.SetInt("careerProgress", PlayerPrefs.GetInt("careerProgress") + 1);
						 }
							isGameOver=true;
							isEnableControls=false;
					}else
					{
						if(isEnglish==0){
						 			playerLoose.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
						 			playerLoose.gameObject.SetActive(true);
							}
							if(isEnglish==1){
								playerLooseEng.pixelInset = new Rect(-Screen.width/4 ,-Screen.height/4,Screen.width/2,Screen.height/2);
								playerLooseEng.gameObject.SetActive(true);
							}
						if (careerMode == 0)
						 {
							 PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney") + currentVhicle.GetComponent<CarControl>().roundMoney);
							 roundMoneyText.text = "Bonus: +" + currentVhicle.GetComponent<CarControl>().roundMoney.ToString() + "$";
							 roundMoneyText.gameObject.SetActive(true);
						 }
							isGameOver=true;
							isEnableControls=false;
					}
			
				}

        }

	}
	void startFinish(){

    }
		
    /// <summary>
    /// Scales GUI drawing so coordinates are given in a 480x320 screen; on 1280x720 the scale is
    /// (2.667, 2.25), so the 40x40 pause button at (430,37) covers about 107x90 at (1147,83).
    /// </summary>
    void AutoResize(float screenWidth, float screenHeight)
    {
        Vector3 scale = new Vector3(Screen.width / screenWidth, Screen.height / screenHeight, 1);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
    }
    
    /// <summary>
    /// The isEnglish 0 and 1 branches are nearly the same; they differ in button rectangles, the
    /// pause box and label, the pausedMenu toggle, which component gets the game-over flag and the
    /// reset cooldown.
    /// </summary>
    void OnGUI() {
		AutoResize(480,320);
		if(isEnglish==0){
		 	// GUI.Button is evaluated last, so the pause button is not even drawn during game over
		 	// or while isPointTriggerTouch is set. Unpausing restores the time scale here; pausing
		 	// freezes it in the block below.
		 	if(!isGameOver &&!isPointTriggerTouch && GUI.Button(new Rect(430, 37, 40, 40), string.Empty,buttonPause)) {
				
				isPaused=!isPaused;
				pausedMenu.gameObject.SetActive(isPaused);
				if(Time.timeScale==0)
					Time.timeScale=1f;
			}
			if(isPaused){

				GUI.Box(new Rect(120, 80, 240, 160), string.Empty);
				GUI.Label(new Rect(200, 110, 80, 40), "Pause", pauseStyle);
				// Set again on every GUI event while paused; with a time scale of 0, FixedUpdate
				// and the countdown stop.
				Time.timeScale=0;
				// Time.timeScale is restored before loading because it would otherwise carry into
				// the next scene.
				if(GUI.Button(new Rect(130, 190, 100, 40), "restart",buttons)) {
				Time.timeScale=1;
				isPaused=false;
				Application.LoadLevel("loading");
				}
				if(GUI.Button(new Rect(250, 190, 100, 40), "garage",buttons)) {
					Time.timeScale=1;
					isPaused=false;
					Application.LoadLevel("garage");
				}
				
			}

				
			// Runs on every GUI event once the round is over; forcing isEnableControls off makes
			// enableControls hide the touch buttons on the next Update.
			if (isGameOver)														
			{
				camera.GetComponent<CarCameras>().isGameOver=true;
				currentVhicle.GetComponent<GetMobileInput>().isGameOver=true;
				buttonHandBrake.gameObject.SetActive(false);
				isEnableControls=false;
				GUI.Box(new Rect(120, 80, 240, 160), "");
				GUI.Label(new Rect(190, 110, 100, 40), "GAME OVER", pauseStyle);
				
				if(GUI.Button(new Rect(130, 190, 100, 40), "restart",buttons)) {
				Time.timeScale=1;
							
			
								// The ad is shown just before the scene changes, on both buttons.
								AdmobAd.Instance().ShowInterstitialAd();

				Application.LoadLevel("loading");
					
					
				}
				if(GUI.Button(new Rect(250, 190, 100, 40), "garage",buttons)) {
					Time.timeScale=1;
				

								AdmobAd.Instance().ShowInterstitialAd();

					Application.LoadLevel("garage");
					
					
				}
			}

			// The reset needs 50 seconds since the last one; Time.time counts from app launch
			// while resetTimeout starts at 0 in each loaded scene, so after a reload it can show
			// at once.
			if(!isGameOver && !isPointTriggerTouch && Time.time > resetTimeout + 50.0f && GUI.Button(new Rect(10, 129, 40, 40), string.Empty,buttonReset))
			{
								AdmobAd.Instance().ShowInterstitialAd();

				// Lifts the car 3 units, keeps only its yaw, stops all motion and restarts the
				// cooldown.
				currentVhicle.transform.position = new Vector3(currentVhicle.transform.position.x, currentVhicle.transform.position.y + 3f, currentVhicle.transform.position.z); currentVhicle.transform.eulerAngles = new Vector3(0f, currentVhicle.transform.eulerAngles.y, 0f); currentVhicle.GetComponent<Rigidbody>().angularVelocity = Vector3.zero; currentVhicle.GetComponent<Rigidbody>().velocity = Vector3.zero; resetTimeout = Time.time;
			}
			
			
			
			// Damage is shown divided by 10 and rounded, e.g. 1234 gives "123%".
			currentMoney.text=currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
			if(gameMode==2){
				multiplyDisplay.text=(Mathf.Round(currentVhicle.GetComponent<CarControl>().totalAppliedDamage/10)).ToString()+"%";
			}
			if(gameMode==3){
				multiplyDisplay.text="Killed: "+currentVhicle.GetComponent<CarControl>().killedEnemies.ToString()+"/2";
			}
		}
		if(isEnglish==1){
				
				
			// Same pause toggle as the isEnglish 0 branch, without the pausedMenu texture.
			if(!isGameOver && !isPointTriggerTouch && GUI.Button(new Rect(430, 37, 40, 40), string.Empty,buttonPause)) {
				
				isPaused=!isPaused;
			
				if(Time.timeScale==0)
					Time.timeScale=1f;
			}
			if(isPaused){

				
				// As in the other branch, the time scale is held at 0 for as long as isPaused
				// stays true.
				Time.timeScale=0;
				if(GUI.Button(new Rect(150, 190, 90, 50), "restart",buttons)) {
				Time.timeScale=1;
				isPaused=false;
				Application.LoadLevel("loading");
				}
				if(GUI.Button(new Rect(280, 190, 90, 50), "garage",buttons)) {
					Time.timeScale=1;
					isPaused=false;
					Application.LoadLevel("garage");
				}
				
			}

				
			if (isGameOver)															
			{
				camera.GetComponent<CarCameras>().isGameOver=true;
				// This branch flags the CarControl component, while the isEnglish 0 branch flags
				// GetMobileInput.
				currentVhicle.GetComponent<CarControl>().isGameOver=true;
				buttonHandBrake.gameObject.SetActive(false);
				isEnableControls=false;
				
				if(GUI.Button(new Rect(150, 190, 90, 50), "restart",buttons)) {
				Time.timeScale=1;
							
			
								AdmobAd.Instance().ShowInterstitialAd();

				Application.LoadLevel("loading");
					
					
				}
				if(GUI.Button(new Rect(280, 190, 90, 50), "garage",buttons)) {
					Time.timeScale=1;
				

								AdmobAd.Instance().ShowInterstitialAd();

					Application.LoadLevel("garage");
					
					
				}
			}
			
			// The same reset as the other branch, but with a 5-second cooldown.
			if(!isGameOver && !isPointTriggerTouch && Time.time > resetTimeout + 5.0f && GUI.Button(new Rect(10, 129, 40, 40), string.Empty,buttonReset))
			{
								AdmobAd.Instance().ShowInterstitialAd();

				currentVhicle.transform.position = new Vector3(currentVhicle.transform.position.x, currentVhicle.transform.position.y + 3f, currentVhicle.transform.position.z); currentVhicle.transform.eulerAngles = new Vector3(0f, currentVhicle.transform.eulerAngles.y, 0f); currentVhicle.GetComponent<Rigidbody>().angularVelocity = Vector3.zero; currentVhicle.GetComponent<Rigidbody>().velocity = Vector3.zero; resetTimeout = Time.time;
			}
			// Recomputed on every GUI event, so the HUD follows the car's running totals.
			currentMoney.text=currentVhicle.GetComponent<CarControl>().roundMoney.ToString()+"$";
			if(gameMode==2){
				multiplyDisplay.text=(Mathf.Round(currentVhicle.GetComponent<CarControl>().totalAppliedDamage/10)).ToString()+"%";
			}
			if(gameMode==3){
				multiplyDisplay.text="Killed: "+currentVhicle.GetComponent<CarControl>().killedEnemies.ToString()+"/2";
			}
		}




       

    }

    public void getCarAlife(){

        if(!currentVhicle.GetComponent<CarControl>().isAlife)
        {
			

        }
    }

}
