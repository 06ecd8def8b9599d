/*
 * Runs the match: MainLoopCoroutine plays rounds 1 and 2. Each round spawns items and objective
 * boxes through StartGame, then waits in TrackItemsCoroutine until all of one player's boxes are
 * retrieved. After that it updates the score and destroys everything spawned. Round state lives in
 * local lists passed between these methods, while HUD shows colours, check marks, score and round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainLevel: MonoBehaviour {
	public Transform spawn1;
	public Transform spawn2;
	public GameObject player1;
	public GameObject player2;
	private Transform[] itemLocations;
	public GameObject[] items;
	public GameObject transformPar;
	public GameObject objects;
	private GameObject objective1;
	private GameObject objective2;
	private float scorePlayer1;
	private float scorePlayer2;
	private List<GameObject> itemsSpawned;
	public Material[] boxMaterials;
	public GameObject objectivePrefab;
	public HUD hud;
	private MainLevel(float score1, float score2){
		this.scorePlayer1 = score1;
		this.scorePlayer2 = score2;
	}
	// Use this for initialization
	void Start () {
		// The array also includes transformPar's own transform, so that position can be a spawn
		// point too.
		itemLocations = transformPar.GetComponentsInChildren<Transform> ();
		StartCoroutine(MainLoopCoroutine());
	}

	void StartGame(out List<GameObject> itemsSpawned, out List<GameObject> playerOneObjectives, out List<GameObject> playerTwoObjectives, float round)
	{
		itemsSpawned = new List<GameObject>();
		playerOneObjectives = new List<GameObject>();
		playerTwoObjectives = new List<GameObject>();

		tp(spawn1, player1);
		tp(spawn2, player2);
		//spawn items
		var i = 0;
		// Round n spawns 2n random items and n objective boxes per player, so round 2 gives four
		// items and two boxes each. Locations are drawn with repetition, so objects may share a
		// spot.
		for(; i< round * 2; i++)
		{
			itemsSpawned.Add(spawn(itemLocations[Random.Range(0, itemLocations.Length)], items[Random.Range(0,items.Length)]));
		}
		i = 0;

		var colors = new List<Color>();
		var colors2 = new List<Color>();

		for(; i< round; i++)
		{
			var a = spawn(itemLocations[Random.Range(0, itemLocations.Length)], objectivePrefab);
			a.GetComponentInChildren<Renderer>().material = boxMaterials[Random.Range(0, boxMaterials.Length)];
			// The colour is read back from the assigned material so the HUD swatches compare equal
			// to it later.
			colors.Add(a.GetComponentInChildren<Renderer>().material.color);
			playerOneObjectives.Add(a);
			var b = spawn(itemLocations[Random.Range(0, itemLocations.Length)], objectivePrefab);
			b.GetComponentInChildren<Renderer>().material = boxMaterials[Random.Range(0, boxMaterials.Length)];
			colors2.Add(b.GetComponentInChildren<Renderer>().material.color);
			playerTwoObjectives.Add(b);
		}
		hud.InitItems(colors.ToArray(), colors2.ToArray());
	}

	void ResetGame(List<GameObject> items, List<GameObject> p1, List<GameObject> p2)
	{
		foreach(var item in items)
		{
			Destroy(item);
		}
		foreach(var item in p1)
		{
			Destroy(item);
		}
		foreach(var item in p2)
		{
			Destroy(item);
		}
	}


	IEnumerator MainLoopCoroutine()
	{
		var roundsPlayed = 1;
		var p1RoundsWon = 0;
		var p2RoundsWon = 0;
		// Starting at 1 and stopping before 3 gives exactly two rounds.
		while(roundsPlayed < 3)
		{
			hud.SetRound(roundsPlayed);
			List<GameObject> spawnedItems = null;
			List<GameObject> p1Objectives = null;
			List<GameObject> p2Objectives = null;
			StartGame(out spawnedItems, out p1Objectives, out p2Objectives, roundsPlayed);
			yield return StartCoroutine( TrackItemsCoroutine(spawnedItems, p1Objectives, p2Objectives, 
				(p1WonRound) => { 
					if (p1WonRound) p1RoundsWon++;
					else p2RoundsWon++;
				}
			 ));
			hud.SetScore(p1RoundsWon, p2RoundsWon);
			// Cleanup runs after tracking finishes, so the BoxScript flags have already been read
			// before the boxes are destroyed.
			ResetGame(spawnedItems, p1Objectives, p2Objectives);
			roundsPlayed++;
			yield return null;
		}
	}

	IEnumerator TrackItemsCoroutine(List<GameObject> items, List<GameObject> p1Objectives, List<GameObject> p2Objectives, System.Action<bool> winnerCallback)
	{
		while (true)
		{
			var playerOneWon = true;
			foreach (var item in p1Objectives)
			{
				// A player wins only when every one of their boxes is retrieved, and HUD check
				// marks are refreshed each frame for all retrieved boxes.
				playerOneWon = playerOneWon && item.GetComponent<BoxScript>().IsRetrieved;
				if (item.GetComponent<BoxScript>().IsRetrieved) hud.MarkItemRetrieved(true, item.GetComponentInChildren<Renderer>().material.color);
			}
			var playerTwoWon = true;
			foreach (var item in p2Objectives)
			{
				playerTwoWon = playerTwoWon && item.GetComponent<BoxScript>().IsRetrieved;
				if (item.GetComponent<BoxScript>().IsRetrieved) hud.MarkItemRetrieved(false, item.GetComponentInChildren<Renderer>().material.color);
			}

			if (playerOneWon || playerTwoWon)
			{	
				// If both sets complete in the same frame, playerOneWon is true and player one
				// gets the round.
				winnerCallback(playerOneWon);
				break;
			}
			yield return null;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public GameObject spawn(Transform pos, GameObject obj)
	{
		return (GameObject)Instantiate(obj, pos.position, Quaternion.identity);
	}

	public void addScore(float num)
	{
		if (num == 1)
			scorePlayer1++;
		else
			scorePlayer2++;
		new MainLevel (scorePlayer1, scorePlayer2);

	}

	public void tp(Transform pos, GameObject obj)
	{
		obj.transform.position = pos.position;
	}
}
