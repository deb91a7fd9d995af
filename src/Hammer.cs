using UnityEngine;

/// <summary>
/// Stands on one cell for its duration in scaled time, not while paused, popping every bomb that
/// stands there, then puts itself away.
/// </summary>
public class Hammer : MonoBehaviour {
	public PowerController powerController;
	int cell;
	float timeLeft;

	public void hammerOut(int x, int y, float duration){
		cell = x * 3 + y;
		timeLeft = duration;
		transform.position = new Vector3 (1.65f + 2.85f * x, -7.4f - 2.85f * y, -2);
	}

	void Update () {
		if (PlayerInfo.isPaused)
			return;
		powerController.powerTouch (cell);
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			gameObject.SetActive (false);
		}
	}
}
