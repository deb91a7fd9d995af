/*
 * Writes a numbered PNG screenshot on each Return key press, and persists across scene loads so
 * the count keeps increasing.
 */
using UnityEngine;

public class CaptureScreenShot : MonoBehaviour {
    private int count;

	void Awake () {
        count = 0;
        DontDestroyOnLoad(gameObject);
    }

    void Update () {
	    if (Input.GetKeyDown(KeyCode.Return)) {
            Application.CaptureScreenshot(count+".png");
            Debug.Log("Capture");
            count++;
        }
	}

}
