using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/* This file controls the ingame settings.
 * 
 * levelTimer -> the max time of a level ingame
 */

public class LevelController : MonoBehaviour
{

  public Slider timerSlider;
  public Text scoreUI;
  public Canvas pauseCanvas;
  public GameObject youWinIndicator;
  public GameObject HugeWaveIsComing;
  public Text stageInfo;
  public Text starInfo;
  public GameObject textPanel;

  //need this for button, text, and score position in pausing function
  public List<Button> powerButton = new List<Button>();
  public List<Text> powerText = new List<Text>();
  
  //Flag each score chapter ingame
  public List<GameObject> flag = new List<GameObject>();
  private int currentFlag; // index of the highest flag that has been passed so far
  private int nextFlag;  // index of the nexted flag that player currently does not know of
  private bool flagIsChecked;
  private bool flagIsActive;

  public BombSpawn bombSpawner;

  public float spawnRate;
  public float levelTimer;

  private float currentTimer;
  private float currentTimerScale;

  public void Awake()
	{
    PlayerInfo.isPaused = false;
    PlayerInfo.isWin = false;
    PlayerInfo.isLose = false;
    currentFlag = 0;
    gameSetUp();
    // A pause pressed during the stage banner resumes to this scale.
    currentTimerScale = Time.timeScale;
    timerSlider.maxValue = levelTimer;
    timerSlider.minValue = 0;
    timerSlider.value = 0;
    currentTimer = 0;
    StartCoroutine(stageInfoFunction());
  }

  public void Update()
  {
    if (!PlayerInfo.isPaused)
    {
      if (!PlayerInfo.isLose)
      {
        // The win fires once, because isWin is set right after. Once currentTimer passes
        // levelTimer the timer stops advancing.
        if (currentTimer >= levelTimer && (!PlayerInfo.isWin))
        {
          winGameFunction();
          PlayerInfo.isWin = true;
        }
        else
        {
          // Advances in scaled time, so a flag's timeScale speeds up or slows down the level
          // clock, and the timeScale of 0 set by pause stops it.
          currentTimer+=Time.deltaTime;
          timerSlider.value = currentTimer;

          //normally huge wave will show up 4 seconds before a new flag
          if (currentTimer > (nextFlag - 4) && (!flagIsChecked))
          {
            flagIsChecked = true;
            bombSpawner.spawnCountDown = 4;
            StartCoroutine(hugeWaveIsComing());
          }

          // flagIsActive stays true until disableFlag ends, which stops the same flag being
          // applied twice.
          if (currentTimer > nextFlag && (!flagIsActive))
            activeFlag();

        }
      }
      else if (bombSpawner.gameObject.activeSelf)
      {
        // loseFunction stops the spawner, so the lose sequence runs once.
        loseFunction();
      }
    }
  }

  private void gameSetUp()
  {
    // A levelTimer of 0 is taken as no classic settings. Spawner settings, flags and nextFlag then
    // stay at their Inspector or default values.
    if (ClassicStatic.levelTimer != 0)
    {
      spawnRate = ClassicStatic.startingSpawnRate;
      bombSpawner.spawnRate = spawnRate;
      levelTimer = ClassicStatic.levelTimer;
      bombSpawner.maxBombs = ClassicStatic.maxBombs;
      bombSpawner.allowBasicBomb = ClassicStatic.allowBasicBomb;
      bombSpawner.allowFowardArrowBomb = ClassicStatic.allowArrowBomb;
      bombSpawner.allowReverseArrowBomb = ClassicStatic.allowReverseArrowBomb;
      bombSpawner.allowSpikeBomb = ClassicStatic.allowSpikeBomb;
      bombSpawner.allowPoisonJar = ClassicStatic.allowPoisonJar;
      bombSpawner.allowShieldBomb = ClassicStatic.allowShieldBomb;
      bombSpawner.allowSmokeBomb = ClassicStatic.allowSmokeBomb;
      bombSpawner.allowAlienBomb = ClassicStatic.allowAlienBomb;
      bombSpawner.allowBombServitor = ClassicStatic.allowBombServitor;
      nextFlag = ClassicStatic.flag[currentFlag];
      flagIsChecked = false;
      flagIsActive = false;
      setUpFlagUI();
    }
  }

  private void setUpFlagUI()
  {
    int howmanyFlag = ClassicStatic.flag.Count;
    for (int i = 0; i < howmanyFlag; i++)
    {
      flag[i].gameObject.SetActive(true);
      float flagTimer = ClassicStatic.flag[i];
      float levelTimer = ClassicStatic.levelTimer;
      // Places each flag along the timer slider by its share of levelTimer. A flag at 30 s of 60 s
      // shifts its anchors by 0.44. The 0.06 offset is subtracted from every flag.
      float flagPostion = flagTimer / levelTimer - 0.06f;
      // The offset is added to the anchors the prefab already has, so it assumes setUpFlagUI runs
      // once per scene load.
      flag[i].GetComponent<RectTransform>().anchorMin = flag[i].GetComponent<RectTransform>().anchorMin + new Vector2(flagPostion, 0);
      flag[i].GetComponent<RectTransform>().anchorMax = flag[i].GetComponent<RectTransform>().anchorMax + new Vector2(flagPostion, 0);
    }
  }

  //set up the spawn rate and time for each flag
  private void activeFlag()
  {
  
    flagIsActive = true;
    // After the last flag, flagSpawn indexing throws. The catch stops the coroutine from starting,
    // so flagIsActive stays true and no later flag fires.
    try
    {
      spawnRate = ClassicStatic.flagSpawn[currentFlag];
      bombSpawner.spawnRate = spawnRate;
      Time.timeScale = ClassicStatic.flagTimeScale[currentFlag];
      bombSpawner.maxBombs = ClassicStatic.flagMaxBombs[currentFlag];
      StartCoroutine(disableFlag());
    }
    catch (System.ArgumentOutOfRangeException e)
    {
      Debug.Log("There is no flag");
      Debug.Log(e.ToString());
    }
  }
  
  // after a specific amount of the flag's time then disable this flag
  // then move on to the next flag
  private IEnumerator disableFlag()
  {
    // Waits in scaled time, so the flag's own timeScale stretches or shortens how long it lasts.
    yield return new WaitForSeconds(ClassicStatic.flagDuration[currentFlag]);
    Time.timeScale = ClassicStatic.afterTimeScale[currentFlag];
    spawnRate = ClassicStatic.afterSpawnRate[currentFlag];
    bombSpawner.spawnRate = spawnRate;
    bombSpawner.maxBombs = ClassicStatic.afterMaxBombs[currentFlag];
    flagIsActive = false;
    flagIsChecked = false;
    currentFlag++;
    try
    {
      // Past the last flag this throws, and the catch moves nextFlag out of reach, so no warning
      // or flag fires again.
      nextFlag = ClassicStatic.flag[currentFlag];
    }
    catch(System.ArgumentOutOfRangeException e)
    {
      Debug.Log(e.ToString());
      nextFlag = int.MaxValue;
    }
   
  }
  
  // this coroutine shows up current level and high score goal
  // to give player a sense of ambition when playing.
  private IEnumerator stageInfoFunction()
  {
    stageInfo.text = ClassicStatic.currentLevel.ToString();
    string information = ClassicStatic.threeStars.ToString();
    // The level start is held paused through the shared flag, which stops timers and spawning
    // while the info panel shows for 1.75 scaled seconds.
    PlayerInfo.isPaused = true;
    textPanel.gameObject.SetActive(true);
    starInfo.text = information;
    yield return new WaitForSeconds(1.75f);
    PlayerInfo.isPaused = false;
    textPanel.gameObject.SetActive(false);
  }

  //player has won, enable "You Win"
  public void winGameFunction()
  {
    bombSpawner.gameObject.SetActive(false);
    youWinIndicator.gameObject.SetActive(true);

    //explode all remaining bombs 
    GameObject[] bombs = GameObject.FindGameObjectsWithTag("Bomb");
    foreach (GameObject bomb in bombs)
    {
      bomb.GetComponent<ParentBomb>().popExplode();
    }
    
    //take back the points that are lost when bombs explode
    int numberOfBomb = bombs.Length;
    PlayerInfo.score -= numberOfBomb;
    
    //hide score, timer, powerup button...
    GameObject[] boardTitle = GameObject.FindGameObjectsWithTag("BoardTitle");
      foreach (GameObject bar in boardTitle)
      {
        bar.gameObject.SetActive(false);
      }
    StartCoroutine(loadWinScene());
  }

  //player has lost, enable "You lose"
  public void loseFunction()
  {
    bombSpawner.gameObject.SetActive(false);
    GameObject[] bombs = GameObject.FindGameObjectsWithTag("Bomb");
    foreach (GameObject bomb in bombs)
    {
      bomb.GetComponent<ParentBomb>().bombExplode();
    }
    StartCoroutine(loadLoseScene());
  }

  private IEnumerator loadLoseScene()
  {
    yield return new WaitForSeconds(1.5f);
    EndgameStatic.score = PlayerInfo.score;
    EndgameStatic.maxTimer = levelTimer;
    EndgameStatic.currentTimer = currentTimer;
    Application.LoadLevel("3.0.LoseGameScene");
  }

  private IEnumerator loadWinScene()
  {
    yield return new WaitForSeconds(1.5f);
    EndgameStatic.score = PlayerInfo.score;
    EndgameStatic.health = PlayerInfo.health;
    Application.LoadLevel("3.1.WinGameScene");
  }

  //a function to show up notice of ahead flag
  private IEnumerator hugeWaveIsComing()
  {
    yield return new WaitForSeconds(2);
    HugeWaveIsComing.gameObject.SetActive(true);
    yield return new WaitForSeconds(1);
    HugeWaveIsComing.gameObject.SetActive(false);
  }

  /* pauseGame() pauses or resumes the game and toggles pauseCanvas
   * 
   * currentTimerScale is used for retaining timeScale from 
   * previous value before pausing.*/
  public void pauseGame()
  {
    if (!PlayerInfo.isPaused)
    {
      PlayerInfo.isPaused = true;
      currentTimerScale = Time.timeScale;
      Time.timeScale = 0;
      // Assumes at least four entries in both powerButton and powerText.
      for(int i = 0; i<4; i++)
      {
        powerText[i].gameObject.SetActive(false);
        powerButton[i].gameObject.SetActive(false);
      }
      scoreUI.gameObject.SetActive(false);
      timerSlider.gameObject.SetActive(false);
      foreach (GameObject target in flag)
        target.gameObject.SetActive(false);
      pauseCanvas.gameObject.SetActive(true);
    }
    else
    {
      PlayerInfo.isPaused = false;
      Time.timeScale = currentTimerScale;
      for (int i = 0; i < 4; i++)
      {
        powerText[i].gameObject.SetActive(true);
        powerButton[i].gameObject.SetActive(true);
      }
      scoreUI.gameObject.SetActive(true);
      timerSlider.gameObject.SetActive(true);
      pauseCanvas.gameObject.SetActive(false);
      // On resume, only as many flag markers as ClassicStatic.flag lists are shown again, matching
      // setUpFlagUI.
      int howmanyFlag = ClassicStatic.flag.Count;
      for (int i = 0; i < howmanyFlag; i++)
      {
        flag[i].gameObject.SetActive(true);
      }


    }
  }

  public void startNewGame()
  {
    PlayerInfo.score = 0;
    PlayerInfo.isLose = false;
    // Called from the pause menu, so this toggle resumes the game and restores the UI. The lines
    // after it then force an unpaused state and a time scale of 1 for the next scene.
    pauseGame();
    PlayerInfo.isPaused = false;
    Time.timeScale = 1;
    Application.LoadLevel("2.1.ClassicScene");
  }

  public void exitScene()
  {
    PlayerInfo.score = 0;
    PlayerInfo.isLose = false;
    pauseGame();
    PlayerInfo.isPaused = false;
    Time.timeScale = 1;
    Application.LoadLevel("1.2.PlaySelection");
  }
}
