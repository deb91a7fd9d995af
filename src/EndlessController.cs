/*
 * Runs one stage of endless mode. Awake copies the stage settings from EndlessStatic into the
 * spawner and UI and shows the stage banner. Update then advances a stage clock that triggers a
 * warning, a huge wave at nextFlag and a win at levelTimer. Winning saves score and health,
 * advances EndlessStatic and reloads this scene, so each stage is built fresh from the updated
 * statics. Losing explodes the board and loads the ending scene. PlayerInfo.isPaused, shared with
 * the banner and the pause menu, stops the clock while set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndlessController : MonoBehaviour {

	public Slider timerSlider;
	public Text scoreUI;
	public Canvas pauseCanvas;
	public GameObject stageComplete;
	public GameObject HugeWaveIsComing;
	public GameObject textPanel;
	public Text stageLevel;
	public Text stageInfo;
	public float nextFlag;
	public GameObject flagSprite;
	bool flagIsChecked;
	bool flagIsActive;

	public BombSpawn bombSpawner;
	public float spawnRate;
	public float levelTimer;
	//private variable
	private float currentTimer;
	private float currentTimerScale;

	private bool isWin;

	public List<Button> powerButton = new List<Button>();
	public List<Text> powerText = new List<Text>();


	// Use this for initialization
	public void Awake () {
		PlayerInfo.isPaused = false;
		isWin = false;
		PlayerInfo.isLose = false;
		gameSetUp ();
		// A pause pressed during the stage banner resumes to this scale.
		currentTimerScale = Time.timeScale;
		StartCoroutine (stageInfoFunction ());
		// This is set after gameSetUp, which may replace levelTimer with the stage's stageTimer.
		timerSlider.maxValue = levelTimer;
		timerSlider.minValue = 0;
		timerSlider.value = 0;
		currentTimer = 0;

	}

	// Update is called once per frame
	public void Update () {
		if (PlayerInfo.isPaused)
			return;
		if (PlayerInfo.isLose == false) {
			if (currentTimer >= levelTimer && isWin == false) {
				winStageFunction ();
				isWin = true;

			} else {
				// Time.deltaTime is scaled, so a wave's raised Time.timeScale also runs the stage
				// clock faster.
				currentTimer = currentTimer + Time.deltaTime;
				timerSlider.value = currentTimer;
				// Four seconds before the wave, the spawner countdown is set and the warning
				// starts, and flagIsChecked limits this to one run per wave. With flagTimer 20
				// this fires at 16, the warning shows from 18 to 19, and the wave starts at 20.
				if (currentTimer > nextFlag - 4 && flagIsChecked == false) {
					flagIsChecked = true;
					bombSpawner.spawnCountDown = 4;
					StartCoroutine (hugeWaveIsComing ());
				}
				if (currentTimer > nextFlag) {
					if (flagIsActive == false) {
						activeFlag ();
					}
				}
			}
		} else if (bombSpawner.gameObject.activeSelf) {
			// loseFunction stops the spawner, so the lose sequence runs once.
			loseFunction ();
		}
	}
		
	void gameSetUp(){
		// When stageTimer is zero, the inspector values of spawnRate, levelTimer and nextFlag stay
		// in use and the flag marker is not positioned.
		if (EndlessStatic.stageTimer != 0) {
			spawnRate = EndlessStatic.spawnRate;
			bombSpawner.spawnRate = spawnRate;

			levelTimer = EndlessStatic.stageTimer;

			bombSpawner.maxBombs = EndlessStatic.maxBombs;

			bombSpawner.allowBasicBomb = EndlessStatic.allowBasicBomb;
			bombSpawner.allowFowardArrowBomb= EndlessStatic.allowArrowBomb;
			bombSpawner.allowReverseArrowBomb = EndlessStatic.allowReverseArrowBomb;
			bombSpawner.allowSpikeBomb = EndlessStatic.allowSpikeBomb;
			bombSpawner.allowPoisonJar = EndlessStatic.allowPoisonJar;
			bombSpawner.allowShieldBomb = EndlessStatic.allowShieldBomb;
			bombSpawner.allowSmokeBomb = EndlessStatic.allowSmokeBomb;
			bombSpawner.allowAlienBomb = EndlessStatic.allowAlienBomb;
			bombSpawner.allowBombServitor = EndlessStatic.allowBombServitor;

			nextFlag = EndlessStatic.flagTimer;

			setUpFlagUI ();
		}
	}

	void setUpFlagUI(){
		flagSprite.gameObject.SetActive (true);
		float flagTimer = EndlessStatic.flagTimer;
		float stageTimer = EndlessStatic.stageTimer;
		// This is the fraction of the bar for the flag, shifted left by 15/250; stage 1 gives
		// 20/40 - 0.06 = 0.44. Both anchors move by it relative to their scene values.
		float pos = flagTimer / stageTimer - 15.0f / 250.0f;
		flagSprite.GetComponent<RectTransform> ().anchorMin += new Vector2 (pos, 0);
		flagSprite.GetComponent<RectTransform> ().anchorMax += new Vector2 (pos, 0);
	}

	void activeFlag(){
		flagIsActive = true;
		spawnRate = EndlessStatic.flagSpawnRate;
		bombSpawner.spawnRate = spawnRate;
		// This adds to the current scale rather than setting it; stage 1 gives 1.0 + 0.4 = 1.4.
		Time.timeScale += EndlessStatic.flagTimeScale;
		bombSpawner.maxBombs = EndlessStatic.flagMaxBombs;
		StartCoroutine (disableFlag());
	}

	IEnumerator disableFlag(){
		// WaitForSeconds counts scaled time, so at scale 1.4 the 21 seconds of stage 1 pass in
		// about 15 real seconds.
		yield return new WaitForSeconds (EndlessStatic.flagDuration + 1);
		Time.timeScale = EndlessStatic.timeScale;
		spawnRate = EndlessStatic.spawnRate;
		bombSpawner.spawnRate = spawnRate;
		bombSpawner.maxBombs = EndlessStatic.maxBombs;
		flagIsActive = false;
		flagIsChecked = false;
		// One wave a stage: the next one comes with the next stage's reload.
		nextFlag = float.MaxValue;
	}

	public void winStageFunction(){
		bombSpawner.gameObject.SetActive (false);
		stageComplete.gameObject.SetActive (true);
		GameObject[] bombs = GameObject.FindGameObjectsWithTag ("Bomb");
		foreach(GameObject bomb in bombs){
			bomb.GetComponent<ParentBomb> ().popExplode ();
		}
		// One point comes off per bomb cleared, so three bombs on the board lower the score by 3.
		PlayerInfo.score -= bombs.Length;
		GameObject[] board = GameObject.FindGameObjectsWithTag ("BoardTitle");
		foreach (GameObject d in board) {
			d.gameObject.SetActive (false);
		}
		StartCoroutine (loadNewStage ());

	}


	public void loseFunction(){
		bombSpawner.gameObject.SetActive (false);
		GameObject[] bombs = GameObject.FindGameObjectsWithTag ("Bomb");
		foreach(GameObject bomb in bombs){
			bomb.GetComponent<ParentBomb> ().bombExplode();
		}
		StartCoroutine (loadLoseScene ());
	}



	IEnumerator loadLoseScene(){
		yield return new WaitForSeconds (1.5f);
		EndgameStatic.score = PlayerInfo.score;
		EndgameStatic.stage = EndlessStatic.currentStage;
		Application.LoadLevel ("3.2.EndlessSceneEnding");
	}

	IEnumerator loadNewStage(){
		yield return new WaitForSeconds (1.5f);

		EndgameStatic.score = PlayerInfo.score;
		EndgameStatic.health = PlayerInfo.health;


		EndlessStatic.score = PlayerInfo.score;
		EndlessStatic.health = PlayerInfo.health;

		// nextStage must run before the reload because the new scene's Awake reads EndlessStatic.
		// It also sets Time.timeScale to the stage base, which ends a wave still running when the
		// stage was won.
		EndlessStatic.nextStage ();

		Application.LoadLevel ("2.2.EndlessScene");

	}

	IEnumerator hugeWaveIsComing(){
		yield return new WaitForSeconds (2.0f);
		HugeWaveIsComing.gameObject.SetActive (true);
		yield return new WaitForSeconds (1);
		HugeWaveIsComing.gameObject.SetActive (false);
	}

	IEnumerator stageInfoFunction(){
		stageLevel.text = "STAGE\n";
		stageLevel.text += EndlessStatic.currentStage.ToString();
		string information = string.Empty;
		// stageInfo holds the last challenge code picked by EndlessStatic.newChallenge; -1 and
		// codes without a case show only the stage number.
		switch (EndlessStatic.stageInfo) {
		case -1:
			break;
		case 1:
			information += "\nNEW BOMB TYPE!!!!";
			break;
		case 2:
			information += "\nMORE BOMBS!!!!";
			break;
		case 3:
			information += "\nBOMB EXPLODES FASTER";
			break;
		case 4:
			information += "\nHUGE WAVE LASTS LONGER";
			break;
		case 5:
			information += "\nMORE BOMBS DURING HUGE WAVE";
			break;
		case 6:
			information += "\nBOMB EXPLODES FASTER DURING HUGE WAVE";
			break;
		case 7:
			information += "\nMORE BOMBS!!!!";
			break;
		case 8:
			information += "\nMORE BOMBS DURING HUGE WAVE";
			break;
		}
		// Setting isPaused stops Update and PowerController for the banner without touching
		// Time.timeScale, so the 1.75 s wait still runs in scaled time.
		PlayerInfo.isPaused = true;
		textPanel.gameObject.SetActive (true);
		stageInfo.text = information;
		yield return new WaitForSeconds (1.75f);
		PlayerInfo.isPaused = false;
		textPanel.gameObject.SetActive (false);
	
	}

	/// <summary>
	/// This toggles between paused and running: pausing saves Time.timeScale and sets it to zero,
	/// and resuming restores the saved value. The power lists must hold at least four entries.
	/// </summary>
	public void pauseGame(){
		if (PlayerInfo.isPaused == false) {
			PlayerInfo.isPaused = true;
			currentTimerScale = Time.timeScale;
			Time.timeScale = 0;
			for (int i = 0; i < 4; i++) {
				powerText [i].gameObject.SetActive (false);
				powerButton [i].gameObject.SetActive (false);
			}
			scoreUI.gameObject.SetActive (false);
			timerSlider.gameObject.SetActive (false);
			pauseCanvas.gameObject.SetActive (true);
			flagSprite.gameObject.SetActive (false);
		} else {
			PlayerInfo.isPaused = false;
			Time.timeScale = currentTimerScale;
			for (int i = 0; i < 4; i++) {
				powerText [i].gameObject.SetActive (true);
				powerButton [i].gameObject.SetActive (true);
			}

			scoreUI.gameObject.SetActive (true);
			timerSlider.gameObject.SetActive (true);
			pauseCanvas.gameObject.SetActive (false);
			flagSprite.gameObject.SetActive (true);
		}
	}

	public void startNewGame(){
		PlayerInfo.score = 0;
		PlayerInfo.isLose = false;
		// When the game is paused, this takes the resume branch and restores the UI; isPaused and
		// the scale are then forced to running values whichever branch ran.
		pauseGame ();
		PlayerInfo.isPaused = false;
		Time.timeScale = 1.0f;
		EndlessStatic.newEndless ();
		// newEndless resets to stage 0, and nextStage then builds stage 1 before the reload.
		EndlessStatic.nextStage ();
		Application.LoadLevel ("2.2.EndlessScene");
	
	}

	public void exitScene(){
		PlayerInfo.score = 0;
		PlayerInfo.isLose = false;
		pauseGame ();
		PlayerInfo.isPaused = false;
		Time.timeScale = 1.0f;

		Application.LoadLevel ("1.2.PlaySelection");
	}
}
