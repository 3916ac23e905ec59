using UnityEngine;

public class GetMobileInput : MonoBehaviour {

	public bool human;
	public bool isButtons = true;
	public bool isGameStart;
	public bool isGameOver;

	public GUITexture throttleButton;
	public GUITexture brakeButton;
	public GUITexture leftButton;
	public GUITexture rightButton;
	public GUITexture handbrakeButton;

	void Update () {
		// Bots are driven by CarControl.
		if (!human) {
			return;
		}
		CarControllerV2 car = GetComponent<CarControllerV2>();
		if (isGameOver) {
			car.motorInput = 0;
			car.steerInput = 0;
			return;
		}
		if (!isGameStart) {
			return;
		}

		float motor = 0;
		float steer = 0;
		bool handbrake = false;
		for (int i = 0; i < Input.touchCount; i++) {
			Vector2 touch = Input.GetTouch(i).position;
			if (throttleButton.HitTest(touch)) {
				motor = 1;
			}
			if (brakeButton.HitTest(touch)) {
				motor = -1;
			}
			if (isButtons && leftButton.HitTest(touch)) {
				steer = -1;
			}
			if (isButtons && rightButton.HitTest(touch)) {
				steer = 1;
			}
			if (handbrakeButton.HitTest(touch)) {
				handbrake = true;
			}
		}
		// Without steering buttons the phone's tilt steers.
		if (!isButtons) {
			steer = Input.acceleration.x;
		}
		if (handbrake) {
			motor = 0;
			rigidbody.velocity = Vector3.zero;
		}
		car.motorInput = motor;
		car.steerInput = steer;
	}
}
