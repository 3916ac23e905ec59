using UnityEngine;

public class wayPointScript : MonoBehaviour {

	// The checkpoints that follow this one; CarControl moves on to the first.
	public GameObject[] nextTargets;

	// A bot nearer than 25 brakes while its squared forward speed is above this. 0 means never.
	public float speed;
}
