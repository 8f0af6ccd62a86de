/*
 * Sets up the gameplay scene and handles its pause, resume, retry, home and next buttons. Awake
 * resets the time scale and aims the camera tagged camera at the vehicle picked by
 * BikeSelection.BIKEIndex. It then enables that vehicle and places it at the Police Position child
 * of the level matching the saved level value, before activating that level. Pause nearly freezes
 * time, pauses audio and hides the on-screen controls. Resume, retry and home set the time scale
 * back to 1 and restore audio. Next advances the saved level, wrapping from 7 back to 0, and
 * reloads gamePlay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class playUI : MonoBehaviour {
	
	public GameObject[] policeCars;
	public GameObject []levels;

	int time;

	public GameObject pausePanel;
	void Awake(){
		
		// Time.timeScale carries over between scene loads, so a near-zero value left by a pause or
		// end screen is reset here.
		Time.timeScale = 1;
		GameObject.FindWithTag ("camera").GetComponent<RCC_Camera> ().playerCar = policeCars[BikeSelection.BIKEIndex].transform;
		policeCars[BikeSelection.BIKEIndex].SetActive(true);
		// Saved values 0 to 7 each map to levels[n], and a missing key reads as 0; any other value
		// leaves the vehicle in place and no level active.
		switch (PlayerPrefs.GetInt ("level", 0)) {
		case 0:
			policeCars[BikeSelection.BIKEIndex].transform.position =levels[0].transform.FindChild("Police Position").transform.position;
			policeCars[BikeSelection.BIKEIndex].transform.rotation=levels [0].transform.FindChild ("Police Position").rotation;
			levels [0].SetActive (true);
		break;
		case 1:
			policeCars[BikeSelection.BIKEIndex].transform.position =levels[1].transform.FindChild("Police Position").transform.position;
			policeCars[BikeSelection.BIKEIndex].transform.rotation=levels [1].transform.FindChild ("Police Position").rotation;
			levels [1].SetActive (true);
		break;	
		case 2:
			policeCars[BikeSelection.BIKEIndex].transform.position =levels[2].transform.FindChild("Police Position").transform.position;
			policeCars[BikeSelection.BIKEIndex].transform.rotation=levels [2].transform.FindChild ("Police Position").rotation;
			levels [2].SetActive (true);
			break;	
		case 3:
			policeCars[BikeSelection.BIKEIndex].transform.position =levels[3].transform.FindChild("Police Position").transform.position;
			policeCars[BikeSelection.BIKEIndex].transform.rotation=levels [3].transform.FindChild ("Police Position").rotation;
			levels [3].SetActive (true);
			break;	
		case 4:
			policeCars[BikeSelection.BIKEIndex].transform.position =levels[4].transform.FindChild("Police Position").transform.position;
			policeCars[BikeSelection.BIKEIndex].transform.rotation=levels [4].transform.FindChild ("Police Position").rotation;
			levels [4].SetActive (true);
			break;	
		case 5:
			policeCars[BikeSelection.BIKEIndex].transform.position =levels[5].transform.FindChild("Police Position").transform.position;
			policeCars[BikeSelection.BIKEIndex].transform.rotation=levels [5].transform.FindChild ("Police Position").rotation;
			levels [5].SetActive (true);
			break;	
		case 6:
			policeCars[BikeSelection.BIKEIndex].transform.position =levels[6].transform.FindChild("Police Position").transform.position;
			policeCars[BikeSelection.BIKEIndex].transform.rotation=levels [6].transform.FindChild ("Police Position").rotation;
			levels [6].SetActive (true);
			break;	
		case 7:
			policeCars[BikeSelection.BIKEIndex].transform.position =levels[7].transform.FindChild("Police Position").transform.position;
			policeCars[BikeSelection.BIKEIndex].transform.rotation=levels [7].transform.FindChild ("Police Position").rotation;
			levels [7].SetActive (true);
			break;
		}


	}
	// Use this for initialization
	void Start () {

		
	}
	
	

	public void onNextClick(){
		AudioListener.pause = false;
		StartCoroutine("loadNextLevel");
	}


	public void onPauseClick(){
		Time.timeScale = 0.00001f;
        AudioListener.pause = true;
		AdsManager.Instance.ShowSmartBannerAtTop();
		AdsManager.Instance.FailAd_2_Heyzapp_Admob_Unity_Applovin_Startapp();
		// The child named Controller Buttons stays hidden while paused and is shown again in
		// onResumeClick.
		this.transform.FindChild("Controller Buttons").gameObject.SetActive (false);
	
		pausePanel.SetActive (true);

	}

	public void onResumeClick(){
		
		pausePanel.SetActive (false);
        AudioListener.pause = false;
        Time.timeScale = 1;
        AudioListener.volume = 1f;
        this.transform.FindChild("Controller Buttons").gameObject.SetActive (true);
	
	}

	public void onRetryClick(){

        AudioListener.pause = false;

        // Hides the banner that pausing may have shown before the scene reloads.
        AdsManager.Instance.HideBanner();
        Time.timeScale = 1;
		AudioListener.volume = 1f;
        // Retry leaves the saved level value unchanged, unlike loadNextLevel.
        SceneManager.LoadScene("gamePlay");
    
	}

	public void onHomeClick(){
        AudioListener.pause = false;
        AdsManager.Instance.HideBanner();
        Time.timeScale = 1;
        AudioListener.volume = 1f;
        SceneManager.LoadScene ("loading");
    
	}
    
	IEnumerator loadNextLevel(){
		// A zero wait still yields one frame before the scene switch.
		yield return new WaitForSeconds (0f);
		int level=PlayerPrefs.GetInt ("level");
		// Trace: level 3 saves 4, while level 7 wraps to 0, matching the eight cases in Awake.
		if (level < 7) {
			level = level + 1;
            AdsManager.Instance.HideBanner();
            // LoadScene completes after the current frame, so the SetInt below still runs before
            // the reloaded scene's Awake reads the level.
            SceneManager.LoadScene ("gamePlay");
			PlayerPrefs.SetInt ("level", level);
		} else {
			level = 0;
            AdsManager.Instance.HideBanner();
            SceneManager.LoadScene ("gamePlay");
			PlayerPrefs.SetInt ("level",level);
		}

	}
	
}
