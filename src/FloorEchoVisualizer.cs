/*
 * Draws expanding floor rings through four shader vectors, and each player alternates between two
 * of them, so a new echo can start while that player's previous one is still running. Each vector
 * holds the wave origin as floor UVs plus progress, and is set to 2 when idle.
 */
using UnityEngine;
using System.Collections;

public class FloorEchoVisualizer : MonoBehaviour {
	private Renderer floorRenderer;
	private int playerOneInstanceID;
	private int playerTwoInstanceID;
	private int lastPlayerOnePropUsed;
	private int lastPlayerTwoPropUsed;
	private int[] propIDs;
	// Use this for initialization
	void Start () {
		floorRenderer = GetComponent<Renderer>();
		propIDs = new int[] { Shader.PropertyToID("_Echo1"), Shader.PropertyToID("_Echo2"), Shader.PropertyToID("_Echo3"), Shader.PropertyToID("_Echo4") };
		foreach (var p in propIDs)
		{
			floorRenderer.material.SetVector(p, Vector4.one * 2f);
		}
		lastPlayerOnePropUsed = -1;
		lastPlayerTwoPropUsed = -1;
	}

	public Coroutine DoEcho(Transform playerTransform, float time)
	{
		return StartCoroutine(DoEchoCoroutine(playerTransform, time));
	}

	public void SetPlayerTransforms(Transform p1, Transform p2)
	{
		playerOneInstanceID = p1.GetInstanceID();
		playerTwoInstanceID = p2.GetInstanceID();
	}

	IEnumerator DoEchoCoroutine(Transform playerTransform, float time)
	{
		// The wave origin is found by projecting the player straight down onto a horizontal plane
		// through this floor's position.
		var floorPlane = new Plane(Vector3.up, transform.position);
		var r = new Ray(playerTransform.position, Vector3.down );
		float distance;
		floorPlane.Raycast(r, out distance);
		Vector3 worldStartPosition = r.GetPoint(distance);

		var b = floorRenderer.bounds;
		var rightX = b.center.x + b.extents.x;
		var topZ = b.center.z + b.extents.z;

		// UVs are measured from the right and top edges: with center x 0 and size 10, a player at
		// x 2 gives u = (5 - 2) / 10 = 0.3.
		float u = (rightX - worldStartPosition.x) / b.size.x;
		float v = (topZ - worldStartPosition.z) / b.size.z;

		var mat = floorRenderer.material;
		var id = GetPropID(playerTransform);

		for (var t = 0f; t <= time; t += Time.deltaTime)
		{
			var p = t / time;
			mat.SetVector(id, new Vector4(u, v, p, 0));
			yield return null;
		}
		mat.SetVector(id, new Vector4(2,2,2,0));
	}

	private int GetPropID(Transform playerTransform)
	{
		if (playerTransform.GetInstanceID() == playerOneInstanceID)
		{
			if (lastPlayerOnePropUsed != propIDs[0])
			{
				return lastPlayerOnePropUsed = propIDs[0];
			}
			return lastPlayerOnePropUsed = propIDs[1];
		}
		if (playerTransform.GetInstanceID() == playerTwoInstanceID)
		{
			if (lastPlayerTwoPropUsed != propIDs[2])
			{
				return lastPlayerTwoPropUsed = propIDs[2];
			}
			return lastPlayerTwoPropUsed = propIDs[3];
		}
		// Unknown transforms get -1, so SetPlayerTransforms has to be called before any echo.
		return -1;
	}
}
