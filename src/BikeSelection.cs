/*
 * Shows one bike model at a time from an array, cycles through the models, and sets the lock, buy
 * and price UI and the play button from per-bike unlock flags in PlayerPrefs. showBike,
 * showNextBIKE and showPreviousBIKE each hide every model, show the one at the static BIKEIndex,
 * then call showBIKEINFO. showBIKEINFO also records in caseNo which unlock action applies.
 * unloackCars later reads caseNo to save the current bike as unlocked and open an external page.
 * Because the index is static, OnEnable can restore the same bike's UI when the panel is shown
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BikeSelection : MonoBehaviour {

    public GameObject[] bikeMeshObjs;                      //array of bike objects
    /// <summary>
    /// Static, so the value is shared by every instance and survives scene reloads; OnEnable
    /// depends on this.
    /// </summary>
    public static int BIKEIndex = 0;                      //index of the bike that is currently shown.    
    public Text bikePriceText;
    public Text buttonText;
    public GameObject buyButton;
    public GameObject lockImage;
    public GameObject priceText;
    public Button playButton;                          // playbutton refrence to enable it or disable.  
    public GameObject NextPanel;
    /// <summary>
    /// Set by showBIKEINFO and read by unloackCars, so showBIKEINFO must run for the current bike
    /// before the unlock button is used.
    /// </summary>
    private int caseNo;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {

    }
    public void showBike(int BikeNumber)
    {
        // An index past the end wraps to 0; for example, 5 with four bikes becomes 0.
        BIKEIndex = BikeNumber;
        if (BIKEIndex > bikeMeshObjs.Length - 1)
            BIKEIndex = 0;

        // Hides every model first so that only the selected one is visible.
        for (int i =0; i<= bikeMeshObjs.Length - 1; i++)
        {
            bikeMeshObjs[i].SetActive(false);
        }

        bikeMeshObjs[BIKEIndex].SetActive(true);

        showBIKEINFO();
  
    }
    /// <summary>
    /// show next bike on the screen.
    /// </summary>
    public void showNextBIKE()
    {
        // Wraps forward; with four bikes, 3 goes to 4, which is reset to 0.
        BIKEIndex++;
        if (BIKEIndex > bikeMeshObjs.Length - 1)
            BIKEIndex = 0;

        for (int i = 0; i <= bikeMeshObjs.Length - 1; i++)
        {
            bikeMeshObjs[i].SetActive(false);
        }

        bikeMeshObjs[BIKEIndex].SetActive(true);

        showBIKEINFO();
    }

    /// <summary>
    /// show previous bike on the screen
    /// </summary>
    public void showPreviousBIKE()
    {
        // Wraps backward; with four bikes, 0 goes to -1, which becomes 3.
        BIKEIndex--;
        if (BIKEIndex < 0)
        {
            BIKEIndex = bikeMeshObjs.Length - 1;
        }

        for (int i = 0; i <= bikeMeshObjs.Length - 1; i++)
        {
            bikeMeshObjs[i].SetActive(false);
        }

        bikeMeshObjs[BIKEIndex].SetActive(true);
        showBIKEINFO();
    }

    /// shows the lock state and unlock offer of the current bike.
    private void showBIKEINFO()
    {
        // Bike 0 is always playable; bikes 1 to 3 show their own unlock offer and check their own
        // PlayerPrefs flag; any other index leaves the UI as it was.
        switch (BIKEIndex)
        {
            case 0:
                playButton.interactable = true;
                buyButton.SetActive(false);
                lockImage.SetActive(false);
                priceText.SetActive(false);
                break;

            case 1:
                caseNo = 1;
                bikePriceText.text = "Subscribe our youtube chanel to unlock";
                buttonText.text = "subscribe";
                // A stored 1 means unlocked; a missing key reads as 0, so the bike starts locked.
                if (PlayerPrefs.GetInt("isBIKE1Purchased", 0) == 1)
                {
                    playButton.interactable = true;
                    buyButton.SetActive(false);
                    lockImage.SetActive(false);
                    priceText.SetActive(false);
                }
                else
                {
                    buyButton.SetActive(true);
                    lockImage.SetActive(true);
                    priceText.SetActive(true);
                    playButton.interactable = false;
                }
                break;
            case 2:
                caseNo = 2;
                bikePriceText.text = "Rate 5 Start To Unlock";
                buttonText.text = "rate";
                if (PlayerPrefs.GetInt("isBIKE2Purchased", 0) == 1)
                {
                    playButton.interactable = true;
                    buyButton.SetActive(false);
                    lockImage.SetActive(false);
                    priceText.SetActive(false);
                }
                else
                {
                    buyButton.SetActive(true);
                    lockImage.SetActive(true);
                    priceText.SetActive(true);
                    playButton.interactable = false;
                }
                break;
            case 3:
                caseNo = 5;
                // The count comes from "videoWatch" with a default of 10, so with no saved key the
                // text reads "Watch 10 Video to unlock".
                bikePriceText.text = "Watch " + PlayerPrefs.GetInt("videoWatch", 10)  + " Video to unlock";
                buttonText.text = "watch";
                if (PlayerPrefs.GetInt("isBIKE3Purchased", 0) == 1)
                {
                    playButton.interactable = true;
                    buyButton.SetActive(false);
                    lockImage.SetActive(false);
                    priceText.SetActive(false);
                }
                else
                {
                    buyButton.SetActive(true);
                    lockImage.SetActive(true);
                    priceText.SetActive(true);
                    playButton.interactable = false;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Refreshes the UI for the remembered bike when the panel is re-enabled; for bike 0 it returns
    /// early and the UI stays as it was.
    /// </summary>
    void OnEnable()
    {
        if (BIKEIndex == 0)
        {
            return;
        }

        showBIKEINFO();

        // Builds the same key that showBIKEINFO reads, for example index 2 gives
        // "isBIKE2Purchased". It then applies the lock state again, including for indices that
        // showBIKEINFO does not handle.
        if (PlayerPrefs.GetInt("isBIKE" + BIKEIndex + "Purchased", 0) == 1)
        {
            playButton.interactable = true;
            buyButton.SetActive(false);
            lockImage.SetActive(false);
            priceText.SetActive(false);
        }
        else
        {
            buyButton.SetActive(true);

            lockImage.SetActive(true);
            priceText.SetActive(true);
            playButton.interactable = false;
        }
    }
    /// <summary>
    /// Swaps this panel for NextPanel; ModeBack does the reverse.
    /// </summary>
    public void NextPanelClick()
    {

        this.gameObject.SetActive(false);
        NextPanel.SetActive(true);
    }
    public void ModeBack()
    {

        this.gameObject.SetActive(true);
        NextPanel.SetActive(false);
    }
    /// <summary>
    /// Acts on the caseNo left by the last showBIKEINFO call. It saves the current index as
    /// unlocked before opening the page, so the unlock persists whether or not the user finishes on
    /// the page. The UI is updated at once without calling showBIKEINFO.
    /// </summary>
    public void unloackCars()
    {
        switch (caseNo)
        {
            case 1:
                        PlayerPrefs.SetInt("isBIKE" + BIKEIndex + "Purchased", 1);
                        lockImage.SetActive(false);
                        buyButton.SetActive(false);
                        playButton.interactable = true;
                        priceText.SetActive(false);
                        Application.OpenURL("https://video.example/channel/example-channel");
                        break;

            case 2:
                        PlayerPrefs.SetInt("isBIKE" + BIKEIndex + "Purchased", 1);
                        lockImage.SetActive(false);
                        buyButton.SetActive(false);
                        playButton.interactable = true;
                        priceText.SetActive(false);
                        Application.OpenURL("https://store.example/apps/details?id=com.example.bikegame");
                        break;
            case 3:
                        PlayerPrefs.SetInt("isBIKE" + BIKEIndex + "Purchased", 1);
                        lockImage.SetActive(false);
                        buyButton.SetActive(false);
                        playButton.interactable = true;
                        Application.OpenURL("");
                        break;
               
            default:
                break;
        }
      
    }
}
