using UnityEngine;

public class SpeedScript : MonoBehaviour {

	public float speed;
	public Collider objectC;

	public bool test;

	// Use this for initialization
	void Start () {
		objectC = GetComponent<Collider>();
		objectC.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.GetComponent<PlayerScript>() != null) {

			// Destroy is deferred to the end of the frame, so the player still gets the new speed.
			Destroy(this.gameObject);

			other.gameObject.GetComponent<PlayerScript>().changeSpeed(speed);
		} 
	}
}
