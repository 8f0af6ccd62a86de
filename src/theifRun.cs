/*
 * Fails the round when an object tagged Theif enters this trigger: it shows a fail ad and
 * failPanel, nearly freezes time and pauses audio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class theifRun : MonoBehaviour {
	
	public GameObject failPanel;

	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Theif"))
		{
            AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp();

            failPanel.SetActive(true);
			Time.timeScale = 0.0001f;
			AudioListener.pause = true;
			
		}
		
	}
	
}
