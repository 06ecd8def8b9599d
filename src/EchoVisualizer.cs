/*
 * Emits an echo for a player each time that player has moved minPlayerDelta in total. One endless
 * coroutine per player adds up the distance moved each frame, then prints a footprint and starts
 * the floor and object waves.
 */
using UnityEngine;
using System.Collections;

public class EchoVisualizer : MonoBehaviour
{
	public Transform playerOneTransform;
	public Transform playerTwoTransform;
	public FloorEchoVisualizer floorEchoVisualizer;
	public ObjectEchoVisualizer objectEchoVisualizer;
	public float waveTime;
	public float minPlayerDelta;

	// Use this for initialization
	void Start () {
		// This must run before any echo so the floor visualizer can tell which player each wave
		// belongs to.
		floorEchoVisualizer.SetPlayerTransforms(playerOneTransform, playerTwoTransform);
		StartCoroutine(ConstantEchoCoroutine(playerOneTransform));
		StartCoroutine(ConstantEchoCoroutine(playerTwoTransform));
	}
	
	IEnumerator ConstantEchoCoroutine(Transform playerTransform)
	{
		while( true )
		{
			var lastKnownPlayerPosition = playerTransform.position;
			var playerForward = Vector3.forward;
			var distanceTravelled = 0f;
			while (distanceTravelled < minPlayerDelta)
			{
				distanceTravelled += (lastKnownPlayerPosition - playerTransform.position).magnitude;
				// Forward ends up as the last frame's movement, which orients the footprint.
				playerForward = playerTransform.position - lastKnownPlayerPosition;
				lastKnownPlayerPosition = playerTransform.position;
				yield return null;
			}
			EchoWave(playerTransform, playerForward);
			lastKnownPlayerPosition = playerTransform.position;
		}

	}

	private void EchoWave(Transform playerTransform, Vector3 forward)
	{
		playerTransform.GetComponent<FootPrinter>().PrintFoot(forward);
		floorEchoVisualizer.DoEcho(playerTransform, waveTime);
		objectEchoVisualizer.DoEcho(playerTransform, waveTime);

	}
}
