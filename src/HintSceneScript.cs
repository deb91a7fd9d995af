using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the hint for a few seconds, then loads the mode chosen before: 1 classic, 2 endless.
/// </summary>
public class HintSceneScript : MonoBehaviour {
	public static int levelToLoad;

	void Awake(){
		StartCoroutine (loadLevel ());
	}

	IEnumerator loadLevel(){
		yield return new WaitForSeconds (3);
		if (levelToLoad == 1) {
			Application.LoadLevel ("2.1.ClassicScene");
		} else {
			Application.LoadLevel ("2.2.EndlessScene");
		}
	}
}
