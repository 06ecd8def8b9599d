using UnityEngine;

public class TrapScript : MonoBehaviour {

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
		// Only players count: the first contact arms the trap; the second stops the player and removes the trap.
		if (other.gameObject.GetComponent<PlayerScript>() == null) return;
		if (!test) {
			test = true;
		}
		else{
			Destroy(this.gameObject);
			other.gameObject.GetComponent<PlayerScript>().changeSpeed(0);
		}

	}
}
