/*
 * Shows each player's objective colours as swatches with check marks, plus the round number and
 * score. Awake hides every slot and shows a 0 to 0 score in round 1 until colours are supplied.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HUD : MonoBehaviour {

	[Serializable]
	public struct Item
	{
		public Image swatch;
		public Image checkMark;
	}
	public Item[] playerOneItems;
	public Item[] playerTwoItems;
	public Text playerOneScore;
	public Text playerTwoScore;
	public Text roundNumber;

	// Use this for initialization
	void Awake () {
		InitItems(new Color[] {}, new Color[]{});
		SetScore(0, 0);
		SetRound(1);
	}

	public void InitItems(Color[] playerOne, Color[] playerTwo)
	{
		InitItemsInternal(playerOneItems, playerOne);
		InitItemsInternal(playerTwoItems, playerTwo);
	}

	void InitItemsInternal(Item[] items, Color[] itemsToSet)
	{
		for (var i = 0; i < items.Length; i++)
		{

			// Slots beyond the colour count are hidden, and colours beyond the slot count are
			// ignored.
			if (itemsToSet.Length > i)
			{
				items[i].swatch.gameObject.SetActive(true);
				items[i].checkMark.gameObject.SetActive(false);
				items[i].swatch.color = itemsToSet[i];
			}
			else {
				items[i].swatch.gameObject.SetActive(false);
				items[i].checkMark.gameObject.SetActive(false);
			}
		}
	}

	public void MarkItemRetrieved(bool playerOne, Color itemColor)
	{
		MarkItemRetrievedInternal(playerOne ? playerOneItems : playerTwoItems, itemColor);
	}

	void MarkItemRetrievedInternal(Item[] items, Color c)
	{
		foreach(var item in items)
		{
			// Matching is by exact colour, so with repeated colours only the first matching slot
			// gets its check mark.
			if(item.swatch.color == c)
			{
				item.checkMark.gameObject.SetActive(true);
				return;
			}
		}
	}

	public void SetScore(int p1, int p2)
	{
		playerOneScore.text = p1.ToString();
		playerTwoScore.text = p2.ToString();
	}

	public void SetRound(int round)
	{
		roundNumber.text = "Round " + round;
	}
}
