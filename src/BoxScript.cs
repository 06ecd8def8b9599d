/*
 * Lets a box be carried and delivered. Attach joins it to a player's rigidbody with a FixedJoint,
 * and Update removes that joint while the attached player's drop axis is positive. Touching an
 * object named Goal1 or Goal2 sets IsRetrieved, and nothing here clears it.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour {

	public FixedJoint f;
	public Collider c;
	private GameObject attachedPlayer;
	public bool IsRetrieved = false;
	
	// Use this for initialization
	void Start () {
		f = null;
		c = GetComponent<Collider>();
	}

	// Update is called once per frame
	void Update () {
		if (attachedPlayer != null) {
            if (Input.GetAxis(attachedPlayer.GetComponent<PlayerScript>().dropAxis) > 0)
            {
                Destroy(f);
                f = null;
                attachedPlayer = null;
            }
		}
	}

	public void Attach(GameObject player){
		if (f == null) {
			f = gameObject.AddComponent<FixedJoint>();
			print (f);
			f.connectedBody = player.GetComponent<Rigidbody>();
			print(f.connectedBody);
			attachedPlayer = player;
		}

	}

	public void OnTriggerEnter(Collider c) {
		if (c.gameObject.name == "Goal1" || c.gameObject.name == "Goal2") {
			IsRetrieved = true;
		}
	}
}
