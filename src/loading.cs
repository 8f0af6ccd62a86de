/*
 * Plays a fixed progress sequence on a slider and label: 5, 15, 35, 65, 85, then 100 percent over
 * three seconds. Then it unpauses audio, shows the top banner ad and loads mainMenu
 * asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loading : MonoBehaviour {

	
	public Text percentage;
	public Slider LadingBar;
	// Use this for initialization
	void Start () {
	
		StartCoroutine("loadings");
	}
	
	IEnumerator loadings () {
					
							LadingBar.value = 5f;
							percentage.text = 5 + "%";
				
						
						// These waits use scaled time, so they only finish on schedule while
						// Time.timeScale is near 1.
						yield return new WaitForSeconds (0.5f);
						
								   
								    
							LadingBar.value = 15f;
							percentage.text = 15 + "%";

						yield return new WaitForSeconds (0.5f);

							LadingBar.value = 35f;
							percentage.text = 35 + "%";
				
						
						yield return new WaitForSeconds (0.5f);
						
								   
								    
							LadingBar.value = 65f;
							percentage.text = 65 + "%";

						yield return new WaitForSeconds (0.5f);

							LadingBar.value = 85f;
							percentage.text = 85 + "%";

				        yield return new WaitForSeconds (1f);

				    	LadingBar.value = 100f;
						percentage.text = 100 + "%";
			   
			     // Clears any AudioListener.pause left by a pause or end-of-round screen.
			     AudioListener.pause = false;
                AdsManager.Instance.ShowSmartBannerAtTop();
			    
			  SceneManager.LoadSceneAsync ("mainMenu");
				
	}
}
