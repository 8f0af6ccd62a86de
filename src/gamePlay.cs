/*
 * Runs one round for the player vehicle. It counts down a 120-second on-screen timer and applies
 * collision damage from objects tagged Theif to a health slider. The round ends after more than 50
 * trigger-stay calls in a zone tagged complete, or when health reaches zero. Both paths check
 * isSet, so completeGame starts once; it then shows the panel, pauses audio and advances the saved
 * level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class gamePlay : MonoBehaviour {
	public Slider carHealth;
	public Text Timer;
	public Text healthValue;
	float demageConst;
	float carDemage;
	int time = 120;
	bool isSet = true;
	int parkingWait;
	public GameObject carHealthBar,completePanel;
	float health;
	bool bannershow=true;
	
	// Use this for initialization
	void Start () {
		health =0;
		bannershow = true;
		StartCoroutine("setTime");
	
	}
	
	void OnTriggerEnter(Collider other) {
	}
	
	void OnTriggerStay(Collider other) {
		if(other.gameObject.CompareTag("complete")){
			
			// parkingWait counts OnTriggerStay calls and is never reset here.
			if((parkingWait > 50)&&(isSet))
			{
				isSet = false;
				StartCoroutine("completeGame");
			}
			parkingWait++;
		}
	}
	
	void OnCollisionStay(Collision collision) {
		if(collision.gameObject.CompareTag("Theif"))
		{
			if (bannershow) {
				bannershow = false;
				AdsManager.Instance.ShowSmartBannerAtTop ();
			}
			demageConst = 0.05f;
			carHealthBar.SetActive(true);
				// Damage grows with impact speed: a relative speed of 20 gives 0.05 × 20 = 1 point
				// per contact step.
				carDemage = demageConst * collision.relativeVelocity.magnitude;
				health = carHealth.value-carDemage;
				if(health <= 0)
				{
					health = 0;
				}
				carHealth.value = health;
				healthValue.text = "Health   " + health.ToString("00.0") + "%";
			
			if((health <= 0)&&(isSet))
			{
				isSet = false;
				collision.gameObject.GetComponent<RCC_CarControllerV3>().enabled = false;
				StartCoroutine("completeGame");
				
			}
			
		}
	}

	IEnumerator completeGame(){
	
		yield return new WaitForSeconds(3f);
		Time.timeScale = 0.00001F;
		completePanel.SetActive(true);
        AudioListener.pause = true;
		levelManager();
		AdsManager.Instance.FailAd_2_Heyzapp_Admob_Unity_Applovin_Startapp();

	}
	
	IEnumerator setTime()
	{
		while(true){
		yield return new WaitForSeconds (1f);
		time = time-1;
		// time/60 is integer division, so 75 shows as 01:15.
		string minutes = Mathf.Floor(time/60).ToString("00");
		string seconds = Mathf.Floor(time%60).ToString("00");
		
		Timer.text = minutes + ":" + seconds;
		if(time == 30){
				
			}
		}
		
	}
	
	public void levelManager(){
		int levelNum = PlayerPrefs.GetInt("levelNum",1);
		// levelNum starts at 1 when unsaved and stops rising at 8.
		if(levelNum < 8){
		levelNum++;
		PlayerPrefs.SetInt("levelNum",levelNum);
		}
	
	}
	
}
