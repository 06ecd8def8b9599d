/*
 * Lights nearby objects with a spherical wave that grows from the player's start position out to
 * waveDistance over the given time. Only the EchoLocateableObject children found at Start take
 * part.
 */
using UnityEngine;
using System.Collections;

public class ObjectEchoVisualizer : MonoBehaviour {

	public float waveDistance;
	public float waveWidth;
	public AnimationCurve distanceDropoff;
	EchoLocateableObject[] locatableObjects;
	// Use this for initialization
	public void Start () {
		locatableObjects = GetComponentsInChildren<EchoLocateableObject>();
	}

	public Coroutine DoEcho(Transform playerTransform, float time)
	{
		return StartCoroutine(DoEchoCoroutine(playerTransform, time));
	}

	IEnumerator DoEchoCoroutine(Transform playerTransform, float time)
	{
		var startPosition = playerTransform.position;
		for (var t = 0f; t <= time; t+= Time.deltaTime)
		{
			var p = t / time;
			var currentWaveDistance = p * waveDistance;
			foreach (var obj in locatableObjects)
			{
				// Strength comes from the distance to the wave front in waveWidth units, faded by
				// 1 - p. For example, with radius 3, an object at 4 and width 2, the curve is
				// evaluated at 0.5.
				var distance = Mathf.Abs((startPosition - obj.transform.position).magnitude - currentWaveDistance) / waveWidth;
				var strength = distanceDropoff.Evaluate(distance) * (1 - p);
				obj.Lerp(strength);
			}
			yield return null;
		}
	}
}
