/*
 * Unless the game is paused, casts a ray from the main camera for each new touch. A hit on an
 * object tagged Bomb calls its ParentBomb click handler, and a hit on one tagged BoardTitle calls
 * its BoardTitle select handler.
 */
using UnityEngine;

public class MouseController :MonoBehaviour {

	void Update () {
		if (PlayerInfo.isPaused == false) {
			foreach (Touch touch in Input.touches) {
				// Only the Began phase counts, so a finger that is held or moved triggers once.
				if (touch.phase == TouchPhase.Began) {
					RaycastHit hit = new RaycastHit ();
					bool isHitting = Physics.Raycast (Camera.main.ScreenPointToRay (touch.position), out hit);
					if (isHitting == true) {
						if (hit.transform.gameObject.tag == "Bomb") {
							ParentBomb temp = hit.transform.gameObject.GetComponent<ParentBomb> ();
							temp.isClicked ();
						} 

						if (hit.transform.gameObject.tag == "BoardTitle") {
							BoardTitle temp = hit.transform.gameObject.GetComponent<BoardTitle> ();
							temp.isSelected ();
						}
					}
				}
			}
		}
	}


}
