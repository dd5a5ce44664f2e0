using UnityEngine;

/// <summary>
/// The level selection canvas; TotalCoin is the coin balance saved under Utility.COIN.
/// </summary>
public class LevelSelection : MonoBehaviour
{
	public int TotalCoin
	{
		get { return PlayerPrefs.GetInt(Utility.COIN, 0); }
		set { PlayerPrefs.SetInt(Utility.COIN, value); }
	}
}
