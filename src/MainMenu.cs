/*
 * Switches between the main menu, an ad panel, the garage and the settings panel, and changes the
 * AdsManager banner and native ads at each switch. The other buttons open fixed external store and
 * social pages. The static isNext flag lets other code send the next load of this scene straight
 * to the garage.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public GameObject menuPanel;                       // This is reference  for  Mainmenu  or First panel.. 
    public GameObject GaragePanel;                     //This will the reference for the garage  panel  So that we can toggle them.
    public GameObject SetingPanel;                     // It will referece to the Setting panel .
    public GameObject addPanel;
    

    /// <summary>
    /// Static, so it keeps its value across scene loads until Start consumes it.
    /// </summary>
    public static bool isNext = false;
    // Use this for initialization
    void Start()
    {
        if (isNext)
        {
            // Cleared right away so that later loads show the main menu unless the flag is set
            // again.
            isNext = false;

            GaragePanel.SetActive(true);
            menuPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Play does not open the garage directly: it shows the ad panel first, and Skip continues from
    /// there.
    /// </summary>
    public void playGame() {


        menuPanel.SetActive(false);
        addPanel.SetActive(true);
        AdsManager.Instance.HideBanner();
    }

    /// <summary>
    /// Leaves the ad panel for the garage and shows a top banner while the garage is open.
    /// </summary>
    public void Skip()
    {
        menuPanel.SetActive(false);
        addPanel.SetActive(false);
        GaragePanel.SetActive(true);
        AdsManager.Instance.ShowBannerAtTop();
    }

    /// <summary>
    /// Reverses Skip, replacing the garage's banner with the smart banner used on the main menu.
    /// </summary>
    public void GarageBackClick()
    {
        menuPanel.SetActive(true);
        GaragePanel.SetActive(false);
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.ShowSmartBannerAtTop();
    }

    /// <summary>
    /// Settings opens on top of the menu without hiding menuPanel; the native ad is removed before
    /// the banner is shown.
    /// </summary>
    public void Settings()
    {
        SetingPanel.SetActive(true);
        AdsManager.Instance.nativeadddestroy();
        AdsManager.Instance.ShowBannerAtTop();
    }

    public void More()
    {
        Application.OpenURL("https://store.example/apps/developer?id=Example+Games");

    }

    public void Rate()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.bikegame");
    }

    public void faceBook() {
        Application.OpenURL("https://social.example/example-games/");
    }

    /// <summary>
    /// Game1 to Game12 each open one fixed store listing and are meant to be wired to separate
    /// buttons.
    /// </summary>
    public void Game1()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game1&hl=en");
    }
    public void Game2()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game2&hl=en");
    }
    public void Game3()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game3&hl=en");
    }
    public void Game4()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game4&hl=en");
    }
    public void Game5()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game5&hl=en");
    }
    public void Game6()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game6&hl=en");
    }
    public void Game7()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game7&hl=en");
    }
    public void Game8()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game8&hl=en");
    }
    public void Game9()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game9&hl=en");
    }
    public void Game10()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game10&hl=en");
    }
    public void Game11()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game11&hl=en");
    }
    public void Game12()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.game12&hl=en");
    }
}
