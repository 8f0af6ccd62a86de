/*
 * Handles mode and level choice: it stores the mode in PlayerPrefs, hides lock overlays for
 * unlocked levels, and starts a level by saving its id and running a timed loading sequence. The
 * loading sequence pauses audio, changes ads and then loads the GamePlay scene. modeSelect must
 * run before selectLevel, because it is what reads the unlocked count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class levelSelection : MonoBehaviour {
    public GameObject[] locks;
    public GameObject levelPanel;
    public GameObject modePanel;
    /// <summary>
    /// Number of unlocked levels, read from "levelNum". Only unlockLevels sets it, so
    /// selectLevel loads nothing until a mode has been chosen.
    /// </summary>
    private int unlockedLevels;

    public Text percentage;
    public Slider LadingBar;
    public GameObject loadingPanel;

    public void modeSelect(int modeNumber) {
        unlockLevels();
        levelPanel.SetActive(true);
        // Any other mode number still opens the level panel but leaves "modeNumber" unchanged.
        switch (modeNumber)
        {
            case 0:
                PlayerPrefs.SetInt("modeNumber", 0);
                levelPanel.SetActive(true);
                break;
            case 1:
                PlayerPrefs.SetInt("modeNumber", 1);
                levelPanel.SetActive(true);
                break;

            default:
                break;
        }
    }

    void unlockLevels()
    {
        unlockedLevels = PlayerPrefs.GetInt("levelNum", 1);
        // The loop reaches i equal to unlockedLevels, but only indices below it are unlocked; for
        // example, "levelNum" 3 hides locks 0, 1 and 2. The locks array needs at least that many
        // entries.
        for (int i = 0; i <= unlockedLevels; i++)                              // we compare the level number to the high score to unlock new no. of level.
        {
            if (unlockedLevels > i)
                locks[i].SetActive(false);
        }
    }

    public void levelBack() {

        levelPanel.SetActive(false);
        modePanel.SetActive(true);
    }

    public void selectLevel(int id) {
        // Level ids are zero-based; with 3 unlocked, ids 0 to 2 load and higher ids are ignored.
        if (id < unlockedLevels)
        {
            PlayerPrefs.SetInt("level", id);
            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("loading");
        }
    }
  /// <summary>
  /// Shows the lock overlays again over the same range that unlockLevels cleared.
  /// </summary>
  void lockAll()
    {
        for (int i = 0; i <= unlockedLevels; i++)                              // we compare the level number to the high score to unlock new no. of level.
        {
            if (unlockedLevels > i)
                locks[i].SetActive(true);
        }
    }

    /// <summary>
    /// The progress steps are fixed and not tied to real loading: waits of 0.5 s four times plus 1
    /// s add up to 3 seconds before the scene load begins. Audio is resumed and the native ad
    /// removed before the interstitial and the scene switch.
    /// </summary>
    IEnumerator loading() {
        loadingPanel.SetActive(true);
        AudioListener.pause = true;
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.nativeadd();
        LadingBar.value = 5f;
        percentage.text = "5%";
        yield return new WaitForSeconds(0.5f);

        LadingBar.value = 15f;
        percentage.text = "15%";
        yield return new WaitForSeconds(0.5f);

        LadingBar.value = 35f;
        percentage.text = "35%";
        yield return new WaitForSeconds(0.5f);

        LadingBar.value = 65f;
        percentage.text = "65%";
        yield return new WaitForSeconds(0.5f);

        LadingBar.value = 85f;
        percentage.text = "85%";
        yield return new WaitForSeconds(1f);

        LadingBar.value = 100f;
        percentage.text = "100%";
        AudioListener.pause = false;
        AdsManager.Instance.nativeadddestroy();
        AdsManager.Instance.ShowInterstitial();
        // The async load is not awaited; the scene switches once Unity finishes loading it.
        SceneManager.LoadSceneAsync("GamePlay");
    }
}
