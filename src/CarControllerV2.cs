using UnityEngine;

public class CarControllerV2 : MonoBehaviour {

	// Set each step by GetMobileInput for the player and by CarControl for a bot: 1 is full
	// throttle, a negative value reverses; steer -1 is full left, 1 full right.
	public float motorInput;
	public float steerInput;

	// Units per second, units per second squared and degrees per second.
	public float topSpeed = 20;
	public float acceleration = 8;
	public float rollingBrake = 5;
	public float grip = 10;
	public float steerSpeed = 60;

	void FixedUpdate () {
		Vector3 local = transform.InverseTransformDirection(rigidbody.velocity);
		float dt = Time.fixedDeltaTime;

		if (motorInput != 0) {
			// Throttle adds speed up to the top speed; it may always take speed away.
			float speed = local.z + motorInput * acceleration * dt;
			if (Mathf.Abs(speed) <= topSpeed || Mathf.Abs(speed) < Mathf.Abs(local.z)) {
				local.z = speed;
			}
		} else {
			local.z = Mathf.MoveTowards(local.z, 0, rollingBrake * dt);
		}
		local.x = Mathf.MoveTowards(local.x, 0, grip * dt);
		local.y = Mathf.MoveTowards(local.y, 0, grip * dt);

		// The car turns only while it rolls, the other way round when it reverses.
		if (Mathf.Abs(local.z) > 0.5f) {
			transform.Rotate(0, steerInput * steerSpeed * dt * Mathf.Sign(local.z), 0);
		}
		rigidbody.velocity = transform.rotation * local;
	}
}
