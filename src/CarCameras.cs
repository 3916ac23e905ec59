using UnityEngine;

public class CarCameras : MonoBehaviour {

	public Transform target;
	public bool isGameOver;

	public float distance = 8;
	public float height = 4;

	void Update () {
		if (!target) {
			return;
		}
		// Once the round is over the camera stays put and only keeps looking at the car.
		if (!isGameOver) {
			transform.position = target.position - target.forward * distance + Vector3.up * height;
		}
		transform.LookAt(target);
	}
}
