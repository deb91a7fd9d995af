/*
 * Places bombs one at a time on a 3-by-3 board on a randomized timer. Update counts down in
 * unscaled time while the game is not paused. spawnBomb then picks a random empty cell of the
 * static board, marks it 1 and passes it to spawnNewBombAt, which chooses a random type from the
 * list built in Awake out of the allow flags. Each type's method turns the cell into a world
 * position, and the arrow bombs and servitor also get a random direction that leaves out codes
 * ruled out by the cell's edges.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/* This file spawns bombs at the 9 cells of the board game matrix.
 * spawnRate is a variable that determine how quickly to spawn the bomb.
*/

public class BombSpawn : MonoBehaviour
{

  public Text mb;
  public BasicBomb basicBombPrefab;
  public FowardArrowBomb fowardArrowBombPrefab;
  public ReverseArrowBomb reverseArrowBombPrefab;
  public SpikeBomb spikeBombPrefab;
  public PoisonJar poisonJarPrefab;
  public ShieldBomb shieldBombPrefab;
  public SmokeBomb smokeBombPrefab;
  public AlienBomb alienBombPrefab;
  public BombServitor bombServitorPrefab;

  public bool allowBasicBomb;
  public bool allowFowardArrowBomb;
  public bool allowReverseArrowBomb;
  public bool allowSpikeBomb;
  public bool allowPoisonJar;
  public bool allowShieldBomb;
  public bool allowSmokeBomb;
  public bool allowAlienBomb;
  public bool allowBombServitor;
  
  /// <summary>
  /// Type codes 1 to 9, one per allowed bomb type, filled only by updateSpawnBombList; the switch
  /// in spawnNewBombAt maps each code to its spawn method.
  /// </summary>
  private List<int> spawnBombList = new List<int>();
  /// <summary>
  /// Seconds left until the next spawn attempt; LevelController also sets it to 4 before a huge
  /// wave.
  /// </summary>
  public float spawnCountDown;
  public float spawnRate;
  public float timeScale;
  public int maxBombs;
  /// <summary>
  /// Occupancy grid indexed [x, y] with x and y each 0 to 2: 0 is an empty cell, and spawnBomb
  /// writes 1 when it places a bomb.
  /// </summary>
  public static int[,] board = new int[3, 3];

  void Awake()
  {
    // The first spawn attempt comes one second after start; the type list reflects the allow flags
    // as they stand at Awake, and only this call builds it.
    spawnCountDown=1;
    updateSpawnBombList();
    // board is static and keeps its cells across scene loads, so it is cleared to start each scene
    // empty.
    for (int i = 0;i<3; i++)
		{
			for (int j= 0; j<3; j ++)
			{
				board[i, j] = 0;
			}
		}
  }

  void Update()
  {
    timeScale = Time.timeScale;
    if (!PlayerInfo.isPaused)
    {
      // Unscaled time keeps the spawn timer independent of Time.timeScale, which flags and pausing
      // change; pausing is handled by the isPaused check instead.
      spawnCountDown = spawnCountDown - Time.unscaledDeltaTime;
      if (spawnCountDown <= 0)
      {
        spawnBomb();
        spawnCountDown = calcuateSpawnCountDown();
      }
    }
		// With maxBombs 0, spawnBomb would need more than 9 empty cells and never spawn, so it
		// falls back to 5.
		if(maxBombs==0)
		{
			maxBombs=5;
		}
  }

  private float calcuateSpawnCountDown()
  {
    float scaledSpawnRate = spawnRate * 10000;
    // The float Random.Range draws between one third and five quarters of spawnRate, and the
    // scaling by 10000 cancels out. Example: spawnRate 2 gives a wait between about 0.67 and 2.5
    // seconds.
    float returnValue = Random.Range(scaledSpawnRate / 3, scaledSpawnRate * 5 / 4);
    returnValue /= 10000;
    return returnValue;
  }

  private void updateSpawnBombList()
  {
    spawnBombList.Clear();
    if (allowBasicBomb==true)
      spawnBombList.Add(1);
    if (allowFowardArrowBomb)
      spawnBombList.Add(2);
    if (allowReverseArrowBomb)
      spawnBombList.Add(3);
    if (allowSpikeBomb)
      spawnBombList.Add(4);
    if (allowPoisonJar)
      spawnBombList.Add(5);
    if (allowShieldBomb)
      spawnBombList.Add(6);
    if (allowSmokeBomb)
      spawnBombList.Add(7);
    if (allowAlienBomb)
      spawnBombList.Add(8);
    if (allowBombServitor == true)
      spawnBombList.Add(9);
  }

  private void spawnNewBombAt(int x, int y)
  {
    int currentBombType;
    if (spawnBombList.Count == 0)
    {
      Debug.LogError("No Bomb to spawn!!!!");
      return;
    }
    currentBombType = Random.Range(0, spawnBombList.Count);
    switch (spawnBombList[currentBombType])
    {
      case 1:
        spawnBasicBomb(x, y);
        break;
      case 2:
        spawnFowardArrowBomb(x, y);
        break;
      case 3:
        spawnReverseArrowBomb(x, y);
        break;
      case 4:
        spawnSpikeBomb(x, y);
        break;
      case 5:
        spawnPoisonJar(x, y);
        break;
      case 6:
        spawnShieldBomb(x, y);
        break;
      case 7:
        spawnSmokeBomb(x, y);
        break;
      case 8:
        spawnAlienBomb(x, y);
        break;
      case 9:
        spawnBombServitor(x, y);
        break;
      default:
        Debug.LogError("Something is definetely wrong!");
        break;
    }
  }

  private void spawnBombServitor(int x, int y)
  {
    // Columns step 2.85 units right from 1.65 and rows step 2.85 down from -7.4, so x 0, 1, 2
    // gives 1.65, 4.5, 7.35 and y 2 gives -13.1; every spawn method uses this formula.
    float currentX = 1.65f + 2.85f * x;
    float currentY = -7.4f - 2.85f * y;
    BombServitor newBomb = Instantiate(bombServitorPrefab);
    newBomb.transform.position = new Vector3(currentX, currentY, 0);

    // A code is dropped for each edge the cell touches: 0 at x 0, 2 at x 2, 1 at y 0, 3 at y 2.
    // Corner (0, 0) keeps {2, 3} and the centre keeps all four, so the list is never empty.
    List<int> possibleDirection = new List<int>{ 0, 1, 2, 3 };
    if (x == 0)
      possibleDirection.Remove(0);
    if (x == 2)
      possibleDirection.Remove(2);
    if (y == 0)
      possibleDirection.Remove(1);
    if (y == 2)
      possibleDirection.Remove(3);
    int currentRandom = Random.Range(0, possibleDirection.Count);
    newBomb.setDirection(possibleDirection[currentRandom]);
  }

  private void spawnAlienBomb(int x, int y)
  {
    float currentX = 1.65f + 2.85f * x;
    float currentY = -7.4f - 2.85f * y;
    AlienBomb newBomb = Instantiate(alienBombPrefab);
    newBomb.transform.position = new Vector3(currentX, currentY, 0);
  }

  private void spawnSmokeBomb(int x, int y)
  {
   float currentX = 1.65f + 2.85f * x;
   float currentY = -7.4f - 2.85f * y;
   SmokeBomb newBomb = Instantiate(smokeBombPrefab);
   newBomb.transform.position = new Vector3(currentX, currentY, 0);
  }

  private void spawnShieldBomb(int x, int y)
  {
    float currentX = 1.65f + 2.85f * x;
    float currentY = -7.4f - 2.85f * y;
    ShieldBomb newBomb = Instantiate(shieldBombPrefab);
    newBomb.transform.position = new Vector3(currentX, currentY, 0);
  }

  private void spawnPoisonJar(int x, int y)
  {
    float currentX = 1.65f + 2.85f * x;
    float currentY = -7.4f - 2.85f * y;
    PoisonJar newBomb = Instantiate(poisonJarPrefab);
    newBomb.transform.position = new Vector3(currentX, currentY, 0);
  }

  private void spawnSpikeBomb(int x, int y)
  {
    float currentX = 1.65f + 2.85f * x;
    float currentY = -7.4f - 2.85f * y;
    SpikeBomb newBomb = Instantiate(spikeBombPrefab);
    newBomb.transform.position = new Vector3(currentX, currentY, 0);
  }

  private void spawnReverseArrowBomb(int x, int y)
  {
    float currentX = 1.65f + 2.85f * x;
    float currentY = -7.4f - 2.85f * y;
    ReverseArrowBomb newBomb = Instantiate(reverseArrowBombPrefab);
    newBomb.transform.position = new Vector3(currentX,currentY, -1);

    // Mirror of the forward arrow's rules, with the x 0 and x 2 sets swapped and the y 0 and y 2
    // sets swapped. Corner (0, 0) keeps {0, 2, 4}.
    List<int> possibleDirection = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 };
    if (x == 0)
    {
      possibleDirection.Remove(1);
      possibleDirection.Remove(5);
      possibleDirection.Remove(7);
    }
    if (x == 2)
    {
      possibleDirection.Remove(0);
      possibleDirection.Remove(4);
      possibleDirection.Remove(6);
    }
    if (y == 0)
    {
      possibleDirection.Remove(3);
      possibleDirection.Remove(6);
      possibleDirection.Remove(7);
    }
    if (y == 2)
    {
      possibleDirection.Remove(2);
      possibleDirection.Remove(4);
      possibleDirection.Remove(5);
    }
    int currentRandom = Random.Range(0, possibleDirection.Count);
    newBomb.setDirection(possibleDirection[currentRandom]);
  }

  private void spawnFowardArrowBomb(int x, int y)
  {
    float currentX = 1.65f + 2.85f * x;
    float currentY = -7.4f - 2.85f * y;
    FowardArrowBomb newBomb = Instantiate(fowardArrowBombPrefab);
    newBomb.transform.position = new Vector3(currentX, currentY, -1);

    // Each edge removes three of the eight codes. For corner (0, 0), x 0 removes 0, 4, 6 and y 0
    // removes 2, 4, 5, leaving {1, 3, 7}; an edge cell keeps five and the centre keeps eight.
    List<int> possibleDirection = new List<int>{0, 1, 2, 3, 4, 5, 6, 7};

    if (x == 0)
    {
      possibleDirection.Remove(0);
      possibleDirection.Remove(4);
      possibleDirection.Remove(6);
    }
    if (x == 2)
    {
      possibleDirection.Remove(1);
      possibleDirection.Remove(5);
      possibleDirection.Remove(7);
    }
    if (y == 0)
    {
      possibleDirection.Remove(2);
      possibleDirection.Remove(4);
      possibleDirection.Remove(5);
    }
    if (y == 2)
    {
      possibleDirection.Remove(3);
      possibleDirection.Remove(6);
      possibleDirection.Remove(7);
    }
    int currentRandom = Random.Range(0, possibleDirection.Count);
    newBomb.setDirection(possibleDirection[currentRandom]);
  }

  private void spawnBasicBomb(int x, int y)
  {
    float currentX = 1.65f + 2.85f * x;
    float currentY = -7.4f - 2.85f * y;
    BasicBomb newBomb = Instantiate(basicBombPrefab);
    newBomb.transform.position = new Vector3(currentX, currentY, 0);
  }

  private void spawnBomb()
  {
    //check number of bomb in the field, if more than maxBombs, not spawn any more
    int numberOfEmptySpace = 0;
    for (int i = 0; i < 3; i++)
      for (int j = 0; j < 3; j++)
      {
        if (board[i, j] == 0)
          numberOfEmptySpace++;
      }
    // Returns once at least maxBombs cells are taken. Example: with maxBombs 5 it returns when 4
    // or fewer cells are empty.
    if (numberOfEmptySpace <= (9-maxBombs)) return;
     
    //continue if there is empty space for bomb
    int randomBomb = Random.Range(1, numberOfEmptySpace+1);
    // Walks the empty cells row by row and places the bomb at the k-th, where k was drawn from 1
    // to the empty count. After that, randomBomb goes negative, so each call places at most one
    // bomb.
    for (int i = 0; i < 3; i++)
      for (int j = 0; j < 3; j++)
      {
        if (board[i, j] == 0)
        {
          randomBomb--;
          if (randomBomb == 0)
          {
            spawnNewBombAt(i, j);
            board[i, j] = 1;
          }
        }
      }
  }

  //briefly show the max bomb count on screen via text
  private IEnumerator lightUp()
  {

    // Outside the classic scene the coroutine ends after one frame. WaitForSeconds counts scaled
    // time, so the label stays up longer at a low timeScale.
    if (Application.loadedLevelName == "2.1.ClassicScene")
    {
      mb.gameObject.SetActive(true);
      mb.text = maxBombs.ToString();
      yield return new WaitForSeconds(0.5f);
      mb.gameObject.SetActive(false);
    }
    else yield return null;
  }



}
