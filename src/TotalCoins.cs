using UnityEngine;

/// <summary>
/// The player's coin balance, stored in PlayerPrefs under "totalCoins". unlockMode reads it and
/// spends 5000 of it on the mode unlock.
/// </summary>
public class TotalCoins : MonoBehaviour {

	public static TotalCoins staticInstance;
	public int totalCoins;

	void Awake () {
		staticInstance = this;
		totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
	}

	public void deductCoins(int coins)
	{
		totalCoins -= coins;
		PlayerPrefs.SetInt("totalCoins", totalCoins);
	}
}
