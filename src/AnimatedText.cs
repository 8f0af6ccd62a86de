/*
 * Types one entry of MissionStateMent into TextArea one character every tenth of a second, from a
 * coroutine that Start launches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimatedText : MonoBehaviour {
	public Text TextArea;
	public string[] MissionStateMent;
	private int stringIndex;
	private int CharterIndex;
	
	// Use this for initialization
	void Start () {
		
		StartCoroutine("WaitForNextLetter");
		
		
	}
	
	IEnumerator WaitForNextLetter ()
	{
		while(true){
			yield return new WaitForSeconds (0.1f);
			// Substring(0, n) accepts n up to Length, so the full text appears when CharterIndex
			// equals Length; after that the loop only waits.
			if(CharterIndex > MissionStateMent[stringIndex].Length)
			{
				continue;
			}
			TextArea.text = MissionStateMent[stringIndex].Substring(0, CharterIndex);
			CharterIndex++;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
}
