/*
 * Puts an unlockable mode behind a 5000-coin price, and hides this object once the saved
 * unlockMode value is 1.
 */
using UnityEngine;

public class unlockMode : MonoBehaviour {

    public GameObject buyPopUp;
    public GameObject InAPPMenu;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("unlockMode") == 1)
        {
            gameObject.SetActive(false);
        } 
	}

    public void Unlock()
    {
        // With enough coins a confirmation popup opens; otherwise the in-app purchase menu opens
        // instead.
        if (TotalCoins.staticInstance.totalCoins >= 5000)
        {
            buyPopUp.SetActive(true);
        }
        else
        {
            InAPPMenu.SetActive(true);
        }
    }

    public void yesClick()
    {
        // Coins are deducted only on confirmation, and the saved flag makes Start hide this object
        // on later loads.
        TotalCoins.staticInstance.deductCoins(5000);
        this.gameObject.SetActive(false);
        PlayerPrefs.SetInt("unlockMode", 1);
        buyPopUp.SetActive(false);
    }

    public void No()
    {
        buyPopUp.SetActive(false);
    }
}
