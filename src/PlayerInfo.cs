/*
 * Holds health, score and game-state flags as statics that other classes read and change, and
 * keeps the heart and score labels in step with them. Awake seeds health and score per scene,
 * Update reacts to changes each unpaused frame, and loseHealth is the static call that costs a
 * life.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/* PlayerInfo File */
public class PlayerInfo : MonoBehaviour
{

  public static int maxHealth;
  public static int health = 0;
  public static int score = 0;
  public static bool isPaused = false;
  public static bool isLose = false;
  public static bool isWin = false;
	public Text scoreUI;
  private int lastHealth;
  private int lastScore;
  public Text heartText;

  public GameObject bombSpawner;
  public GameObject dieIndicator;
  public GameObject youLoseIndicator;
  
  void Awake()
  {
    // Classic health starts at 3 plus powerUp[7] and is capped at 5 plus powerUp[4]: values 1 and
    // 0 give 4 against a cap of 5. The endless branch carries EndlessStatic values over with no
    // cap.
    int total = 5 + GlobalStatic.powerUp[4];
    isLose = false;
    isWin = false;
    if (Application.loadedLevelName == "2.1.ClassicScene")
    {
      health = 3;
      score = 0;
      //increase the current health by 1 if having strong head powerup
      health += GlobalStatic.powerUp[7];
      if (health > total)  health = total;

      lastHealth = health;
    }
    else
    {
      health = EndlessStatic.health;
      if (EndlessStatic.currentStage == 1)
      {
        //increase the current health by 1 if having strong head powerup
        health += GlobalStatic.powerUp[7];
      }
      lastHealth = health;



      score = EndlessStatic.score;
      
    }
    scoreUI.text = score.ToString();
    heartText.text = health.ToString();
  }

  void Update()
  {
    if (!isPaused)
    {
      if (health < lastHealth && lastHealth > 0)
      {
        heartText.text = health.ToString();
        lastHealth = health;
        dieIndicator.gameObject.SetActive(true);
        // At one heart or less the indicator stays on; it is hidden again only when health rises
        // from 1.
        if (health >1)
          StartCoroutine(disableDieIndicator());
      }


      if (health > lastHealth)
      {

        if (lastHealth == 1)
          dieIndicator.gameObject.SetActive(false);
        heartText.text = health.ToString();
        lastHealth = health;
     
      }

      
      

      if (score != lastScore)
      {
        lastScore = score;
        scoreUI.text = score.ToString();
      }
      // isLose is set once here, and LevelController checks it to run the lose sequence.
      if (health < 1 && (!isLose))
      {
        youLoseIndicator.gameObject.SetActive(true);
        isLose = true;
      }
    }
  }

  public static void loseHealth()
  {
    health--;
    Handheld.Vibrate();
    
  }

  //hide the dieIndicator after 1 second.
  private IEnumerator disableDieIndicator()
  {
    yield return new WaitForSeconds(1);
    if (health > 1)
      dieIndicator.gameObject.SetActive(false);
  }


}
