/*
 * Tracks a car's hit points, collision damage, checkpoint laps and bonus pickups, and for
 * non-human cars it chooses steering and throttle values. FixedUpdate calls ifAlife on every
 * physics step. Once isGameStart is set, it drives a bot either along a chain of checkpoint
 * objects (NavigateRandomWaypoint) or toward other cars in the target list (derbyBotsAI). The
 * collision and trigger callbacks change hitPoints, roundMoney, lap and currentWaypointObject, and
 * the navigation methods then read those fields. derbyBotsAI hands its inputs to a CarControllerV2
 * on the same object, while NavigateRandomWaypoint only sets the inputSteer and inputTorque
 * fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarControl : MonoBehaviour {

	public int carIndex;
	public bool randomTargets = true;
	public List<GameObject> target = new List<GameObject>();

	public bool human;
	public GameObject sparks;
	public GameObject camera;

	/// <summary>
	/// Full health is 1000. The health bar is scaled by hitPoints/1000, the health bonus is capped
	/// at 1000, and any value below 0 kills the car and pins it at -1.
	/// </summary>
	public float hitPoints = 1000;
	public bool isAlife = true;

	/// <summary>
	/// Squared local velocity components, refreshed in Update. Thresholds such as sqrvelz &lt; 1 or
	/// &lt; 5 are therefore squared speeds; for example, &lt; 5 means a forward speed under about
	/// 2.24.
	/// </summary>
	public float sqrVelx;
	public float sqrvelz;

	public float inputSteer;
	public float inputTorque;
	public Vector2 Acc;

	public Transform COM; 
	public Transform PoV;

	
	public int currentWaypoint;
	public GameObject currentWaypointObject;
	
	
	/// <summary>
	/// Where this car's target lies in its own space; kept while the car reverses.
	/// </summary>
	public Vector3 RelativeWaypointPosition;

	
	
	public int lap;

	public Vector3 contPointCoord;
	
	public GameObject fire;
	public GameObject smoke;

	public bool isPaused;

	public Vector3 point;


	public bool isStop;
	public bool isRear;
	
	public float stopTime;
	
	/// <summary>
	/// stopCount is how many seconds a stalled bot waits before reversing, and rearCount is how
	/// many seconds it stays in reverse.
	/// </summary>
	public float stopCount = 3;
	public float rearCount = 3;
	private float rearTime;

	public bool isCameraShaking;
	public float startCameraShakingTime;
	public float cameraShakingTime = 1;
	
	public bool isPlayerTarget;

	public GameObject fivePoints;

	public int roundMoney;

	private int gameMode;

	public int careerMode;	
	public GameObject carHealth;

	public GameObject marker;

	public float waypointDistance;

	public float resultTelemetria;


	/// <summary>
	/// The huge start value keeps the wrong-way check (Time.time &gt; waypointTime + 1) from firing
	/// until waypointTime is first set on reaching the expected checkpoint.
	/// </summary>
	public float waypointTime = 100000000000;
	public GameObject compas;
	public GameObject wrongWayText;
	public bool isGameOver;
	public bool isGameStart;


	public bool isButtons = true;

	public float lastReceivedDamage;
	public float  lastAppliedDamage;
	public float  totalAppliedDamage;
	public int killedEnemies;

	
	public GameObject rocketLauncher;
	
	public GameObject deathExplosion;
	private float explosionTime;
	public GameObject[] explodeMeshes;
	private void Awake()
	{
		Screen.sleepTimeout = 0;
		// A non-null placeholder, so NavigateRandomWaypoint takes its steering branch rather than
		// the straight-ahead fallback.
		currentWaypointObject = new GameObject();

		 careerMode = PlayerPrefs.GetInt("careerMode") ;	
		camera = GameObject.Find("mainCamera");

		fivePoints = GameObject.Find("5points");
		if (fivePoints)
						fivePoints.SetActive(false);		

		gameMode = PlayerPrefs.GetInt("gameMode") ;	
	}




	
	void Update()
	{

		// Velocity in the car's own axes, where z is forward and x is sideways.
		Vector3 veloc = transform.InverseTransformDirection(rigidbody.velocity);
		sqrvelz = veloc.z*veloc.z;
		sqrVelx = veloc.x*veloc.x;
		
		if (carHealth)
		{
			
			carHealth.transform.position = new Vector3(transform.position.x , transform.position.y+1, transform.position.z);
			carHealth.transform.LookAt(camera.transform);
			// At 500 hit points the bar is half width. The red check comes after the yellow one,
			// so below 200 the bar ends up red.
			carHealth.transform.localScale = new Vector3(hitPoints/1000,0.1f,0.1f);
			
			if (hitPoints < 500)
			{
				carHealth.renderer.material.color = Color.yellow;
			}
				
			
			if (hitPoints < 200)
			{
				carHealth.renderer.material.color = Color.red;
			}
		}

		
	}





	
	void FixedUpdate()
	{

		ifAlife();
		
		if (isGameStart)
		{
						if (!human)
			                {
								if (randomTargets)
								{
									NavigateRandomWaypoint();
								}
								else
								{
									derbyBotsAI();
								}
							}
		}

		
		

	}

	public void ifAlife()
	{
		// After death this block runs on every step, because hitPoints stays at -1.
		if (hitPoints < 0)
		{			
			
			if ( (Time.time > explosionTime+0.1f) && (!isAlife) )
			{
			}
			
			
			if (!human)
			{				
				// Bots must have carHealth assigned, since it is used here without a check.
				carHealth.gameObject.SetActive(false);
			}
			
			if ((isAlife)&&(!human))
			{				
				
			}
			
			
			if (isAlife)
			{
				
			}
			
			
			isAlife = false;	
			
			isGameOver = true;
			hitPoints = -1;
		}

		
		if (hitPoints < 200)
		    {
			smoke.SetActive(true);
			}

		
	}

	public void GetInput()
	{




	}



	public void OnCollisionEnter(Collision col)
	{

		if (col.collider.tag == "Zombie"&&(human))
		{
			fivePoints.SetActive(true);
			fivePoints.guiText.text = "+10$";
			roundMoney += 10;
		}

		// Only car impacts with a relative speed above 5 cause damage. contPointCoord keeps its
		// previous value if the collision reports no contacts.
		if ((col.relativeVelocity.magnitude > 5)&&(col.collider.tag == "Car"))
		{

			if (col.contacts.Length>0)
			{
				ContactPoint pointOfContact = col.contacts[0];
				contPointCoord = transform.InverseTransformPoint(pointOfContact.point);
				point  = pointOfContact.point;
			}

			// Damage grows with the distance of the local contact z from 2. A contact at z = 2
			// gives 0, at z = -2 (rear) it gives 80, and at z = 4.5 it gives 50.
			lastReceivedDamage = Mathf.Abs(contPointCoord.z-2)*20;

			hitPoints -= lastReceivedDamage;

			Instantiate(sparks,point ,transform.rotation);

			if (human)
			{
				                     

			}


		
	}

		if (col.collider.tag == "explosion")
		{
			hitPoints-= 200;
		}

		// Reads the other car's lastReceivedDamage, which that car sets in its own
		// OnCollisionEnter, so the value depends on which of the two callbacks runs first.
		if ((human)&&(col.collider.tag == "Car")&&(col.gameObject.GetComponent<CarControl>().isAlife))
		{

			lastAppliedDamage = col.gameObject.GetComponent<CarControl>().lastReceivedDamage ;
			totalAppliedDamage += lastAppliedDamage ;

			if(col.gameObject.GetComponent<CarControl>().hitPoints<0)
			{
							fivePoints.SetActive(true);
							fivePoints.guiText.text = "+100$";
							killedEnemies ++;
							roundMoney += 100;
				}



			// A kill that also deals more than 40 damage adds both rewards. For example, 80 damage
			// on a kill gives +105 in total, and the text ends as "+5$".
			if (lastAppliedDamage>40)
			{
				fivePoints.SetActive(true);
				fivePoints.guiText.text = "+5$";


				roundMoney += 5;
			}
		}



		
		
	}

	
	public void SetValuesToColliders()
	{

	}

	public void CalculateStiffness()
	{	

	}
	
	public void SetupWheelFrictionCurve()
	{
				

	}

	public void ShiftGears()
	{

	}

	void OnTriggerEnter(Collider col)
	{
		
			
			// A human touching a checkpoint other than the expected one, more than 1 second after
			// the last correct one, shows the compass and the wrong-way text.
			if ( (col.tag == "checkpoint")&&(col.gameObject!=currentWaypointObject)&&(human)
			   &&(Time.time > waypointTime+1))
			{
				if (compas) 
				{
				
					compas.SetActive(true);
	
					wrongWayText.gameObject.SetActive(true);
		
				}
			}

					// Reaching the expected checkpoint moves the target to its first next target.
					// A lap is counted when leaving the checkpoint named "00". An empty
					// nextTargets sets the target to null, and the bot then drives straight ahead.
					if (col.tag == "checkpoint" && col.gameObject==currentWaypointObject)
						{
								if (col.GetComponent<wayPointScript>().nextTargets.Length  > 0)
											{
												if (currentWaypointObject.name == "00")
										{
											lap++;
										}		
				
						
										currentWaypointObject = col.GetComponent<wayPointScript>().nextTargets[0];
				
					
										if (human)
										{						
										if (compas) 
										{
										compas.SetActive(false);
											// waypointTime only changes when compas is assigned.
											waypointTime = Time.time;
											wrongWayText.gameObject.SetActive(false);
											}
										}
						
											}
											else
									{
										currentWaypointObject = null;
												}
						

							}
			else
						{
						if (human)
						{					
							

										}	


						}


		
			if (col.tag == "failCollider")
			{
				hitPoints = -1;
			}

		if (col.tag == "bonus")
			{
				// Sets the rocket count to 1 only when the launcher has none left; it never adds
				// to an existing stock.
				if (col.GetComponent<bonusScript>().bonusType.ToString() == "rocket")
				{
					if (rocketLauncher.GetComponent<launcherScript>().rocketsCount < 1)
					{
						rocketLauncher.GetComponent<launcherScript>().rocketsCount = 1;
					}

				}

			if (col.GetComponent<bonusScript>().bonusType.ToString() == "health")
			{
				// For example, 900 plus a 300 bonus is clamped to 1000.
				hitPoints += col.GetComponent<bonusScript>().healthUp;
				if (hitPoints >= 1000)
					hitPoints = 1000;
			}
		}

	}
	
	/// <summary>
	/// Visits the target list in order and wraps to index 0 with a lap increment.
	/// </summary>
	void NavigateTowardsWaypoint()
	{


		
		if (target.Count > 0)		
		{
			// find out where the next waypoint is relative to this car
			RelativeWaypointPosition = transform.InverseTransformPoint(target[currentWaypoint].transform.position.x,transform.position.y,target[currentWaypoint].transform.position.z);
			
		// calculate the input magnitudes
			if (!human)
			{
				// Gives the sine of the angle to the target. A target at local (3, 0, 4) gives
				// 0.6. Only a target exactly sideways (|1|) cuts the throttle to 0.
				inputSteer = (RelativeWaypointPosition.x/RelativeWaypointPosition.magnitude);
						
				
				
				if (Mathf.Abs(inputSteer)<1)
				{
					inputTorque = 1;
				}
				else
				{
					inputTorque = 0;
				}
			}
			
			// if we are near to the waypoint, then select the next one
			if (RelativeWaypointPosition.magnitude < 1)
			{
				// Within 1 unit the next target is chosen; past the end of the list it wraps to 0
				// and counts a lap.
				currentWaypoint ++;
				
				if (currentWaypoint >= target.Count)
				{
					currentWaypoint = 0;

					lap ++;

				}
			}



			if (human)
			{
				                     

			}
		
		}
	
	}

	void NavigateRandomWaypoint()
	{

	
				if (!human)
				{


					if (currentWaypointObject != null)
					{					


						// While reversing, the last computed RelativeWaypointPosition is kept, so
						// the next stall reversal still has a direction to mirror.
						if (!isRear)
						{
							RelativeWaypointPosition = transform.InverseTransformPoint(currentWaypointObject.transform.position.x,transform.position.y,currentWaypointObject.transform.position.z);
							// calculate the input magnitudes
							inputSteer = (RelativeWaypointPosition.x/RelativeWaypointPosition.magnitude);
					
							
							// calculate the input magnitudes
							
							if (Mathf.Abs(inputSteer)<1)
							{
								inputTorque = 1;
							}
							else
							{
								inputTorque = 0;
							}
							


							
							// Check Speed

							if ((RelativeWaypointPosition.magnitude < 25)&&(sqrvelz  > currentWaypointObject.GetComponent<wayPointScript>().speed)
							    &&((currentWaypointObject.GetComponent<wayPointScript>().speed > 0)))
							{
									// Brakes near a waypoint whose speed limit (compared against
									// the squared speed) is exceeded. The brake is -1 divided by
									// the distance: -0.1 at 10 units, growing as the car closes
									// in.
									inputTorque = -(1/RelativeWaypointPosition.magnitude);
							}
						}

							// check stop

							if (sqrvelz < 1)
							{
								// The first slow step records the time. If the car is still slow
								// after stopCount seconds, it reverses with mirrored steering.
								if (!isStop)
								{
									isStop = true;
									stopTime = Time.time;
								}
								else
								{
									
									if ((Time.time - stopTime > stopCount)&&(!isRear))
									{
										inputTorque = -1;
										inputSteer = -RelativeWaypointPosition.x/RelativeWaypointPosition.magnitude;
										
										isRear = true;
										rearTime = Time.time;
									}
								}
							}
							else
							{
								// Any step at speed resets the stall timer.
								stopTime = Time.time;
								isStop = false;
							}

					
						
						// check isRear

						if ((isRear)&&(Time.time - rearTime> rearCount))
						{
							// Clears both flags after rearCount seconds, so stall timing starts
							// over.
							isRear = false;
							isStop = false;
						}
					}
					else
					{
						// With no checkpoint left, the bot drives straight at full throttle.
						inputTorque = 1;
						inputSteer = 0;
					}
				}
	}

	/// <summary>
	/// Chases cars in the target list; each entry must carry a CarControl.
	/// </summary>
	void derbyBotsAI()
	{
		if (target.Count >0)
		{
			if (!isRear)
			{
				RelativeWaypointPosition = transform.InverseTransformPoint(target[currentWaypoint].transform.position.x,transform.position.y,target[currentWaypoint].transform.position.z);
				
				if (!human)
				{
					inputSteer = (RelativeWaypointPosition.x/RelativeWaypointPosition.magnitude);
					
	
					
	
					if (Mathf.Abs(inputSteer)<1)
					{
						inputTorque = 1;
					}
					else
					{
						inputTorque = 0;
					}


				}
			}
			if (RelativeWaypointPosition.magnitude < 5)
			{
				// Within 5 units a random target is picked and rerolled up to eight times while it
				// is dead, so a dead car can still be chosen. gameMode 1 always forces index 0.
				currentWaypoint = Random.Range(0,target.Count);
				
				
				if (!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
				{
					currentWaypoint = Random.Range(0,target.Count);
				}

				
				if (!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
				{
					currentWaypoint = Random.Range(0,target.Count);
				}					
				
				if (!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
				{
					currentWaypoint = Random.Range(0,target.Count);
				}
				

				if (!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
				{
					currentWaypoint = Random.Range(0,target.Count);
				}				
				
				
				if (!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
				{
					currentWaypoint = Random.Range(0,target.Count);
				}
				
				if (!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
				{
					currentWaypoint = Random.Range(0,target.Count);
				}				
				
				
				if (!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
				{
					currentWaypoint = Random.Range(0,target.Count);
				}				
				
				if (!target[currentWaypoint].gameObject.GetComponent<CarControl>().isAlife)
				{
					currentWaypoint = Random.Range(0,target.Count);
				}				

				if (gameMode==1)
				{
					currentWaypoint = 0;
				}
				
				
			}
		}




		// check stop


		if ((Mathf.Abs(sqrvelz) < 5)&&(isGameStart))
		{
			// The stall threshold here is sqrvelz < 5, which is looser than the < 1 used in
			// NavigateRandomWaypoint.
			if (!isStop)
			{
				isStop = true;
				stopTime = Time.time;
			}
			else
			{
				
				if ((Time.time - stopTime > stopCount)&&(!isRear))
				{
					inputTorque = -2;
					// The int overload of Random.Range excludes its maximum, so the steering is -1
					// or 0.
					inputSteer = Random.Range(-1,1);
					
					isRear = true;
					rearTime = Time.time;
				}


				// Stuck for stopCount + 5 seconds (8 by default), the car is lifted 3 units, its
				// pitch and roll are leveled, and its spin is stopped. Resetting isStop restarts
				// the timer on the next step.
				if ((Time.time - stopTime > stopCount+5)&&(isAlife))
				{

					transform.position = new Vector3(transform.position.x  , transform.position.y + 3, transform.position.z);
					
					transform.eulerAngles =  new Vector3(0,transform.eulerAngles.y,0);
					
					
					rigidbody.angularVelocity =  Vector3.zero;
						                  
					
					isStop = false;
				}



			}
		}
		else
		{
			stopTime = Time.time;
			isStop = false;
		}

		// check isRear
		if ((isRear)&&(Time.time - rearTime> rearCount))
		{
			// isStop and stopTime are left unchanged, so a car that is still stalled reverses
			// again on the next step. For example, a car stalled at 0 reverses at 3, again at 6,
			// and is lifted at 8.
			isRear = false;
		}
		
	
	

		
		
		// The chosen inputs are looked up and passed on every step, so a CarControllerV2 must be
		// on the same object.
		GetComponent<CarControllerV2>().motorInput = inputTorque;
		GetComponent<CarControllerV2>().steerInput = inputSteer;


	}

}
