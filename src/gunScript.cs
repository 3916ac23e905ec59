/*
 * When a Car-tagged collider enters the trigger, pushes the car's parent Rigidbody by pushVector,
 * plays the optional push animation, then plays the sound.
 */
using UnityEngine;

public class gunScript : MonoBehaviour {

	public GameObject animateObject;
	public Vector3 pushVector;
	public AudioClip sound;


	void Start () {
	}

	void OnTriggerEnter (Collider col){
		if (col.tag == "Car"){
			col.GetComponentInParent<Rigidbody>().AddForce(pushVector);
			if (animateObject != null){
				animateObject.animation.Play("push");
			}
			audio.PlayOneShot(sound);
		}

	}



}
