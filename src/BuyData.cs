/*
 * Serializable record of a purchase id with crystal and rotation amounts.
 */
using UnityEngine;

[System.Serializable]
public class BuyData
{
	public string id_purchase;
	public int cristals;
	public int bayRotate;
}
