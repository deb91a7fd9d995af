/*
 * Runs four purchasable powers indexed 0 to 3: a heal, timed invincibility, a hammer aimed at one
 * cell of a 3 by 3 grid, and popping every bomb. Each use costs powerPoint score and starts a
 * cooldown of powerTimer seconds that Update counts on the sliders. Upgrade levels from
 * GlobalStatic.powerUp lower costs and cooldowns and lengthen durations. In the endless scene each
 * use raises that power's cost by one, and the static timeUsed counts carry the raises across
 * stage reloads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PowerController : MonoBehaviour {

	public GameObject invinciblePanel;
	public Slider invincibleDuration;

	public Hammer hammer;
	public Canvas hammerCanvas;
	public GameObject dummyCanvas;

	public Canvas invincibleCanvas;


	public List<Button> powerButton = new List<Button>();
	public List<Slider> powerSlider = new List<Slider>();
	public List<Image> powerSprite = new List<Image>();
	public List<Text> powerText = new List<Text>();

	public List<float> powerTimer = new List<float>();
	public List<int> powerPoint = new List<int>();
	public List<bool> powerCooldown = new List<bool>();
	public List<float> powerDuration = new List<float>();




	/// <summary>
	/// Being static, the counts survive the scene reload between endless stages; powerSetUp clears
	/// them at stage 1.
	/// </summary>
	public static int[] timeUsed = new int[4];
	void Awake () {

		powerSetUp ();
		invinciblePanel.gameObject.SetActive (false);
		invincibleDuration.value = 0;
		// powerSetUp must run first: it appends the invincibility duration and then the hammer
		// duration, which sit at indexes 0 and 1 when the inspector list starts empty.
		invincibleDuration.maxValue = powerDuration [0];
	}

	void Update () {
		if (PlayerInfo.isPaused)return;
		for (int i = 0; i < 4; i++) {
			if (powerCooldown [i]) {
				// Dividing by timeScale turns the scaled delta back into real time, so a wave's
				// faster scale does not shorten cooldowns. The isPaused return keeps this from
				// running while pauseGame holds the scale at zero.
				powerSlider [i].value += Time.deltaTime / Time.timeScale;
				if (powerSlider [i].value >= powerTimer [i]) {
					powerCooldown [i] = false;
					powerSlider [i].value = 0;
				}
			}
		}
	}

	private void powerSetUp(){

		//Power 1
		powerPoint [0] = 15 - GlobalStatic.powerUp [0];
		powerTimer [0] = 12 - GlobalStatic.powerUp [0];

		//Power 2
		powerPoint [1] = 30 - GlobalStatic.powerUp [1];
		powerTimer [1] = 25 - GlobalStatic.powerUp [1];
		powerDuration.Add(2.4f + GlobalStatic.powerUp[1] * 0.3f);

		//Power 3
		powerPoint [2] = 20 - GlobalStatic.powerUp [2];
		powerTimer [2] = 22 - GlobalStatic.powerUp [2];
		powerDuration.Add (3 + GlobalStatic.powerUp [2]);

		//Power 4
		powerPoint [3] = 27 - GlobalStatic.powerUp [3];
		powerTimer [3] = 22 - GlobalStatic.powerUp [3];


		// The powerUp[5] bonus is added on every load; later endless stages take it back below, so
		// a run gets it only at stage 1.
		PlayerInfo.maxHealth = 5 + GlobalStatic.powerUp [4];
		PlayerInfo.score += GlobalStatic.powerUp [5] * 2;


		if (Application.loadedLevelName == "2.2.EndlessScene") {
			if (EndlessStatic.currentStage == 1) {
				for (int i = 0; i < 4; i++) {
					timeUsed [i] = 0;
				}
			} else {

				PlayerInfo.score -= GlobalStatic.powerUp [5] * 2;
				for (int i = 0; i < 4; i++) {
					// This carries earlier price raises into the stage; two heals used with no
					// upgrade make the heal cost 17.
					powerPoint [i] += timeUsed [i];
				}
			}
		}


		for (int i = 0; i < 4; i++) {
			powerSlider [i].maxValue = powerTimer [i];
			powerText [i].text = powerPoint [i].ToString ();
			powerSlider [i].value = 0;
			powerCooldown [i] = false;
		}

	}

	public void heartButton(){
		if (powerCooldown [0] == false) {
			if (PlayerInfo.score >= powerPoint [0]) {
				// This is checked after the cost test: a lost or won game, or full health, spends
				// nothing.
				if (PlayerInfo.isLose || PlayerInfo.isWin || PlayerInfo.health >= PlayerInfo.maxHealth)return;
				powerCooldown [0] = true;
				++PlayerInfo.health;
				PlayerInfo.score -= powerPoint [0];
				if (Application.loadedLevelName == "2.2.EndlessScene") {
					timeUsed [0]++;
					powerPoint[0]++;
					powerText [0].text = powerPoint [0].ToString ();
				}
			}
		}
	}

	public void invincibleButton(){
		if (powerCooldown [1] == false) {
			if (PlayerInfo.score >= powerPoint [1]) {
				if (PlayerInfo.isLose || PlayerInfo.isWin)return;
				PlayerInfo.score -= powerPoint [1];
				if (Application.loadedLevelName == "2.2.EndlessScene") {
					timeUsed [1]++;
					powerPoint [1]++;
					powerText [1].text = powerPoint [1].ToString ();
				}
				powerCooldown [1] = true;
				foreach(Button b in powerButton){
					b.gameObject.SetActive (false);
				}
				invinciblePanel.gameObject.SetActive (true);
				invincibleCanvas.gameObject.SetActive (true);
				dummyCanvas.gameObject.SetActive (true);
				StartCoroutine(notInvincible());

			}
		}
	}

	IEnumerator notInvincible(){
		// Health is snapshotted, and each frame any loss is undone while gains are kept, so a heal
		// during invincibility raises the level that is held. Unscaled time makes the length real
		// seconds whatever the time scale.
		int lastHealth = PlayerInfo.health;
		float duration = 0;
		while (true) {
			if (PlayerInfo.health < lastHealth) {
				PlayerInfo.health = lastHealth;
			}
			if (PlayerInfo.health > lastHealth) {
				lastHealth = PlayerInfo.health;
			}
			duration += Time.unscaledDeltaTime;
			invincibleDuration.value = duration;
			if (duration >= powerDuration [0]) {
				foreach(Button b in powerButton){
					b.gameObject.SetActive (true);
				}
				invincibleDuration.value = 0;
				invinciblePanel.gameObject.SetActive (false);
				invincibleCanvas.gameObject.SetActive (false);
				dummyCanvas.gameObject.SetActive (false);
				break;
			}
			yield return null;
		}
	}

	public void powerTouch(int x){
		// Cell index 0 to 8 maps to column index/3 and row index%3, so 5 gives column 1, row 2;
		// other values fall through to cell 0, 0.
		int xPosition = 0;
		int yPosition = 0;
		switch (x) {
		case 0:
			xPosition = 0;
			yPosition = 0;
			break;
		case 1:
			xPosition = 0;
			yPosition = 1;
			break;
		case 2:
			xPosition = 0;
			yPosition = 2;
			break;
		case 3:
			xPosition = 1;
			yPosition = 0;
			break;
		case 4:
			xPosition = 1;
			yPosition = 1;
			break;
		case 5:
			xPosition = 1;
			yPosition = 2;
			break;
		case 6:
			xPosition = 2;
			yPosition = 0;
			break;
		case 7:
			xPosition = 2;
			yPosition = 1;
			break;
		case 8:
			xPosition = 2;
			yPosition = 2;
			break;
		}
		GameObject[] bombs = GameObject.FindGameObjectsWithTag ("Bomb");

		foreach (GameObject bomb in bombs) {
			if(checkBomb(bomb, xPosition, yPosition) && bomb.transform.name != "Shield"){
				bomb.GetComponent<ParentBomb> ().popExplode ();
			}
		}
	}

	public void timeFreezer(){
		if (powerCooldown [2] == false) {
			if (PlayerInfo.score >= powerPoint [2]) {
				if (PlayerInfo.isLose || PlayerInfo.isWin)return;
				// Nothing is charged here; setHammer deducts powerPoint[2] and starts the cooldown
				// once a cell is chosen.
				hammerCanvas.gameObject.SetActive (true);
				dummyCanvas.gameObject.SetActive (true);
			}
		}
	}

	public void setHammer(int x){
		int xPosition = 0;
		int yPosition = 0;
		switch (x) {
		case 0:
			xPosition = 0;
			yPosition = 0;
			break;
		case 1:
			xPosition = 0;
			yPosition = 1;
			break;
		case 2:
			xPosition = 0;
			yPosition = 2;
			break;
		case 3:
			xPosition = 1;
			yPosition = 0;
			break;
		case 4:
			xPosition = 1;
			yPosition = 1;
			break;
		case 5:
			xPosition = 1;
			yPosition = 2;
			break;
		case 6:
			xPosition = 2;
			yPosition = 0;
			break;
		case 7:
			xPosition = 2;
			yPosition = 1;
			break;
		case 8:
			xPosition = 2;
			yPosition = 2;
			break;
		}
		hammer.gameObject.SetActive (true);
		// The hammer duration, 3 + powerUp[2], is passed truncated to int.
		hammer.hammerOut (xPosition, yPosition, (int)powerDuration[1]);
		PlayerInfo.score -= powerPoint [2];
		powerCooldown [2] = true;
		hammerCanvas.gameObject.SetActive (false);
		dummyCanvas.gameObject.SetActive (false);
		if (Application.loadedLevelName == "2.2.EndlessScene") {
			timeUsed [2]++;
			powerPoint[2]++;
			powerText [2].text = powerPoint [2].ToString ();
		}
	}


	public void destroyButton(){
		if (powerCooldown [3] == false ) {
			if (PlayerInfo.score >= powerPoint [3]) {
				if (PlayerInfo.isLose || PlayerInfo.isWin)return;
				powerCooldown [3] = true;
				PlayerInfo.score -= powerPoint [3];
				GameObject[] bombs = GameObject.FindGameObjectsWithTag ("Bomb");
				foreach (GameObject bomb in bombs) {
					bomb.GetComponent<ParentBomb> ().popExplode ();
				}
				if (Application.loadedLevelName == "2.2.EndlessScene") {
					timeUsed [3]++;
					powerPoint[3]++;
					powerText [3].text = powerPoint [3].ToString ();
				}
				// One point per bomb comes off on top of the cost, so with a cost of 27 and four
				// bombs the score drops by 31.
				PlayerInfo.score -= bombs.Length;
			}
		}
	}
		


	/// <summary>
	/// Maps a bomb's position to a grid cell by exact float comparison with three column x values
	/// and three row y values; a position off those values logs an error and counts as index 0. The
	/// column is compared first, and a mismatch returns false before the row is read.
	/// </summary>
	bool checkBomb(GameObject bomb ,int xPosition, int yPosition){
		int xPositionID = 0;
		int yPositionID = 0;
		if (bomb.transform.position.x == 1.65f) {
			xPositionID = 0;
		} else if (bomb.transform.position.x == 4.5f) {
			xPositionID = 1;
		} else if (bomb.transform.position.x == 7.35f) {
			xPositionID = 2;
		} else {
			Debug.LogError ("WTF");
		}

		if (xPositionID != xPosition) {
			return false;
		}
		if (bomb.transform.position.y == -7.4f) {
			yPositionID = 0;
		} else if (bomb.transform.position.y == -10.25f) {
			yPositionID = 1;
		} else if (bomb.transform.position.y == -13.1f) {
			yPositionID = 2;
		} else {
			Debug.LogError ("WTF");
		}

		if (yPositionID != yPosition) {
			return false;
		}
		if (xPositionID == xPosition && yPositionID == yPosition) {
			return true;
		}
		return true;
	}
}
