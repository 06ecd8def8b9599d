/*
 * Drives a physics body from two input axes each frame: it accelerates toward the input direction,
 * capped at maxSpeed, and damps velocity when there is no input. changeSpeed overrides the cap,
 * and Update restores the value saved in Start once timeUp seconds have passed. While the pickup
 * axis is positive, each BoxScript within pickupRadius is sent "Attach" with this object.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	Rigidbody rigidBody;
	public bool alive;
	Collider objectC;


	public string verticalAxis;
	public string horizontalAxis;
	public string pickupAxis;
	public string dropAxis;
	
	public float maxSpeed;
	public float pickupRadius = 3.0f;
	
	public float acceleration;
	public float decceleration;

	float defaultSpeed;
	float time;
	public float timeUp;
	bool speedChanged;

	// Use this for initialization
	void Start () {
		rigidBody = GetComponent<Rigidbody>();
		objectC = GetComponent<Collider> ();
		defaultSpeed = maxSpeed;
		speedChanged = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (speedChanged) {
			time += Time.deltaTime;
			if (time > timeUp) {
				maxSpeed = defaultSpeed;
			}
		}

		Vector3 inputDirection = new Vector3 (Input.GetAxis (horizontalAxis), 0, Input.GetAxis(verticalAxis)); 
		inputDirection.Normalize();

		Vector3 targetVelocity;

		// Normalize leaves a zero vector at zero, so this branch means any input at all.
		if (inputDirection.magnitude > 0f ) {
			targetVelocity = rigidBody.velocity + acceleration * inputDirection;
			targetVelocity = targetVelocity.normalized * Mathf.Min (targetVelocity.magnitude, maxSpeed);
		} else {
			// Velocity shrinks geometrically each frame; with decceleration 0.9, a velocity of 10
			// becomes 9 after one frame.
			targetVelocity = rigidBody.velocity * decceleration;
		}

		Vector3 velocityChange = targetVelocity - rigidBody.velocity;

		// VelocityChange ignores mass, so the body's velocity is pushed by exactly the difference.
		rigidBody.AddForce(velocityChange, ForceMode.VelocityChange);

		if (Input.GetAxis(pickupAxis) > 0) {
			//Something was pressed
			BoxScript[] boxes = FindObjectsOfType<BoxScript>();

			foreach (BoxScript box in boxes) {
				if ((transform.position - box.transform.position).magnitude < pickupRadius) {
					box.SendMessage("Attach", this.gameObject);
				}
			}
		}

	}

	public void changeSpeed(float num)
	{
		maxSpeed = num;
		speedChanged = true;
		time = 0f;
	}

	public Rigidbody getRigidBody()
	{
		return rigidBody;
	}

	public Collider getCollider()
	{
		return objectC;
	}
}
