using UnityEngine;

public class CompletionScript : MonoBehaviour {
	public Collider objectC;
	public bool test = false;
	// Use this for initialization
	void Start () {
	
		objectC = GetComponent<Collider>();
		objectC.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Any collider entering the trigger removes this object on first contact.
	/// </summary>
	void OnTriggerEnter(Collider other) {

		Destroy(this.gameObject);
	}

}
