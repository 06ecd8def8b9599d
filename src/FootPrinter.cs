/*
 * Spawns footprints that alternate left and right, starting with left, placed downOffset below
 * this object and facing forward. Each one fades from white to black over lifespan seconds and is
 * then destroyed.
 */
using UnityEngine;
using System.Collections;

public class FootPrinter : MonoBehaviour {

	public GameObject leftPrefab;
	public GameObject rightPrefab;
	public float downOffset;
	public float lifespan;
	private bool left = false;

	public void PrintFoot(Vector3 forward)
	{
		StartCoroutine(PrintFootCoroutine(forward));
	}	

	IEnumerator PrintFootCoroutine(Vector3 forward)
	{
		var foot = (GameObject)Instantiate(GetNextFootPrint(), transform.position + Vector3.down * downOffset , Quaternion.LookRotation(forward));
		
		for (var t = 0f; t <= lifespan; t += Time.deltaTime)
		{
			var p = t / lifespan;
			foot.GetComponentInChildren<SpriteRenderer>().color = Color.Lerp(Color.white, Color.black, p);
			yield return null;
		}
		Destroy(foot);
	}

	private GameObject GetNextFootPrint()
	{
		left = !left;
		return left ? leftPrefab : rightPrefab;
	}
}
