/*
 * Picks a day or night look once at scene start from the saved modeNumber value. It sets the
 * skybox and swaps the main texture of the seven shared materials to their day or night texture.
 */
using UnityEngine;

public class dayNight : MonoBehaviour {

	public Material skyCrap,grass,buildz1,buildz2,buildz3,buildz4,buildz5;
	public Material skyBoxDay, skyBoxNight;

	public Texture skyCrapDay,skyCrapNight;
	public Texture grassDay,grassNight;
	public Texture buildz1Day,buildz1Night;
	public Texture buildz2Day,buildz2Night;
	public Texture buildz3Day,buildz3Night;
	public Texture buildz4Day,buildz4Night;
	public Texture buildz5Day,buildz5Night;

	// Use this for initialization
	void Start () {

		// With no saved modeNumber, GetInt returns 0, so day is the default; any value other than
		// 0 or 1 leaves the skybox and textures unchanged.
		if(PlayerPrefs.GetInt("modeNumber") == 0){
			RenderSettings.skybox = skyBoxDay;
			// Setting mainTexture changes the material itself, so every renderer sharing it
			// switches too.
			skyCrap.mainTexture = skyCrapDay;
			grass.mainTexture = grassDay;
			buildz1.mainTexture = buildz1Day;
			buildz2.mainTexture = buildz2Day;
			buildz3.mainTexture = buildz3Day;
			buildz4.mainTexture = buildz4Day;
			buildz5.mainTexture = buildz5Day;
		}else if(PlayerPrefs.GetInt("modeNumber") == 1){
			RenderSettings.skybox = skyBoxNight;
			skyCrap.mainTexture = skyCrapNight;
			grass.mainTexture = grassNight;
			buildz1.mainTexture = buildz1Night;
			buildz2.mainTexture = buildz2Night;
			buildz3.mainTexture = buildz3Night;
			buildz4.mainTexture = buildz4Night;
			buildz5.mainTexture = buildz5Night;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
