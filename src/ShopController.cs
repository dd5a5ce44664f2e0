using UnityEngine;

/// <summary>
/// The shop scene: its no-connection panel and the coin balance saved under Utility.COIN.
/// </summary>
public class ShopController : MonoBehaviour
{
	public static ShopController instance;
	public GameObject nointerconnectionpanelGameobject;

	void Awake()
	{
		instance = this;
	}

	public int TotalCoin
	{
		get { return PlayerPrefs.GetInt(Utility.COIN, 0); }
		set { PlayerPrefs.SetInt(Utility.COIN, value); }
	}
}
