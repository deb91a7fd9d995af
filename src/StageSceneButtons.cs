/*
 * Runs the classic stage-select screen. Awake resets the page, sets the level count and turns off
 * all nine bomb permissions. loadClassicLevel refuses locked levels and clears the previous flag
 * lists. It then writes the chosen level's timer, spawn rate, bomb cap, star threshold, flag
 * phases and allowed bombs into ClassicStatic, and loads 2.0.HintScene with levelToLoad 1. Two
 * pages of level buttons are toggled by buttons or horizontal swipes, and Start opens page 2 when
 * saved progress is far enough along.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSceneButtons : MonoBehaviour {
	/// <summary>
	/// Set to 18 in Awake; LevelSaveLoad and StageDisplayer use it as their loop bound over
	/// levelInfo.
	/// </summary>
	public static int totalLevel;
	private int currentPage;
	public GameObject page1;
	public GameObject page2;
	public Text pageNumber;
	
	private Vector2 fingerStartPos = Vector2.zero;
	
	private bool isSwipe = false;
	private float fingerStartTime  = 0.0f;
	
	private float minSwipeDist  = 50.0f;
	private float maxSwipeTime = 0.5f;
	public void backButtonPressed(){
		Application.LoadLevel ("1.2.PlaySelection");
	}
	
	void Awake(){
		currentPage = 1;
		pageNumber.text=currentPage.ToString();
		totalLevel = 18;
		// Restores normal time scale on entering this screen. The allow flags are cleared here
		// because loadClassicLevel only ever sets them to true.
		Time.timeScale = 1;
		ClassicStatic.allowBasicBomb = false;
		ClassicStatic.allowArrowBomb = false;
		ClassicStatic.allowReverseArrowBomb = false;
		ClassicStatic.allowSpikeBomb = false;
		ClassicStatic.allowPoisonJar = false;
		ClassicStatic.allowShieldBomb = false;
		ClassicStatic.allowSmokeBomb = false;
		ClassicStatic.allowAlienBomb = false;
		ClassicStatic.allowBombServitor = false;
	}
	void Start () {
		// maxLevel is a zero-based index, so 9 means level 10 is the newest open level.
		if (LevelSaveLoad.maxLevel >= 9)
			nextPage ();
	}
	public void loadClassicLevel (int level) {
		// level is 1-based: levelInfo[level - 1] of -1 means locked, and the method returns
		// without changing anything.
		if (LevelSaveLoad.levelInfo [level-1] == -1) { //if the level is locked
						return;
				} else {
						// Clearing must come first because setFlag appends; without it, flags from
						// an earlier selection would stay in the lists.
						clearGameSetUp ();
				}
		// Each case calls initialSetUp(level, timer, starting spawn rate, max bombs) and then
		// setFlag once per flag in start order, and also sets threeStars and the allowed bombs.
		// Example: level 3 gets timer 80, spawn rate 1 and cap 5, with flags starting at 20 and
		// 60, so each flag list ends with two entries.
		switch (level) {
		case 1:
			initialSetUp(1,40,0.5f,5);
			setFlag(20,25f,0,0,0.25f,1.5f,0,7);
			ClassicStatic.allowBasicBomb = true;
			ClassicStatic.threeStars=3;
			break;
		case 2:
			initialSetUp(2,45,0.5f,5);
			setFlag(20,30f,0,0,0.25f,1.5f,0,7);
			ClassicStatic.allowBasicBomb = true;
			ClassicStatic.allowPoisonJar=true;
			ClassicStatic.threeStars=3;
			break;
		case 3:
			initialSetUp(3,80,1f,5);
			setFlag(20,20,0.4f,1.25f,0.25f,1.5f,5,7);
			setFlag(60,25,0,0,0.175f,1.75f,0,7);
			ClassicStatic.allowBasicBomb = true;
			ClassicStatic.allowPoisonJar=true;
			ClassicStatic.threeStars=4;
			break;
		case 4:
			initialSetUp(4,40,0.7f,4);
			setFlag(20,25f,0,0,0.45f,1.25f,0,6);
			ClassicStatic.threeStars=4;
			ClassicStatic.allowArrowBomb=true;
			break;
		case 5:
			initialSetUp(5,80,1f,5);
			setFlag(20,20,0.4f,1.25f,0.25f,1.5f,5,7);
			setFlag(60,25,0,0,0.175f,1.75f,0,7);
			ClassicStatic.threeStars=5;
			ClassicStatic.allowArrowBomb=true;
			ClassicStatic.allowBasicBomb=true;
			ClassicStatic.allowPoisonJar=true;
			break;
		case 6:
			initialSetUp(6,45,0.75f,4);
			setFlag(20,30f,0f,0f,0.45f,1.5f,0,6);
			ClassicStatic.threeStars=4;
			ClassicStatic.allowReverseArrowBomb=true;
			ClassicStatic.allowArrowBomb=true;
			break;
		case 7:
			initialSetUp(7,85,0.5f,4);
			setFlag(20,20f,0.35f,1.35f,0.2f,1.5f,5,7);
			setFlag(60,30,0.35f,1.35f,0.15f,1.75f,0,7);
			ClassicStatic.threeStars=6;
			ClassicStatic.allowBasicBomb=true;
			ClassicStatic.allowPoisonJar=true;
			ClassicStatic.allowArrowBomb=true;
			ClassicStatic.allowReverseArrowBomb=true;
			break;
		case 8:
			initialSetUp(8,45,0.5f,5);
			setFlag(20,30,0f,0f,0.2f,1.5f,0,7);
			ClassicStatic.allowBasicBomb = true;
			ClassicStatic.allowArrowBomb=true;
			ClassicStatic.allowSpikeBomb=true;
			ClassicStatic.threeStars=6;
			break;
		case 9:
			// Level 9 is one of the three levels with three flags, starting at 20, 60 and 105, so
			// each list holds three entries.
			initialSetUp(9,135,0.5f,4);
			setFlag(20,20f,0.35f,1.25f,0.2f,1.5f,5,7);
			setFlag(60,25,0.3f,1.4f,0.15f,1.75f,5,7);
			setFlag(105,35,0,0,0.25f,1.75f,0,8);
			ClassicStatic.threeStars=7;
			ClassicStatic.allowBasicBomb=true;
			ClassicStatic.allowPoisonJar=true;
			ClassicStatic.allowArrowBomb=true;
			ClassicStatic.allowReverseArrowBomb=true;
			ClassicStatic.allowSpikeBomb=true;
			break;
		case 10:
			initialSetUp(10,45,0.5f,5);
			setFlag(20,30,0f,0f,0.175f,1.6f,0,7);
			ClassicStatic.threeStars=5;
			ClassicStatic.allowShieldBomb=true;
			ClassicStatic.allowBasicBomb=true;
			break;
		case 11:
			initialSetUp(11,85,0.5f,5);
			setFlag(20,20f,0.4f,1.25f,0.2f,1.45f,5,7);
			setFlag(60,30,0f,0f,0.25f,1.7f,0,8);
			ClassicStatic.threeStars=6;
			ClassicStatic.allowBasicBomb=true;
			ClassicStatic.allowPoisonJar=true;
			ClassicStatic.allowArrowBomb=true;
			ClassicStatic.allowReverseArrowBomb=true;
			ClassicStatic.allowSpikeBomb=true;
			ClassicStatic.allowShieldBomb=true;
			break;
		case 12:
			initialSetUp(12,85,0.5f,5);
			setFlag(20,20f,0.4f,1.25f,0.2f,1.45f,5,7);
			setFlag(60,30,0f,0f,0.225f,1.7f,0,7);
			ClassicStatic.threeStars=6;
			ClassicStatic.allowSmokeBomb=true;
			ClassicStatic.allowBasicBomb=true;
			ClassicStatic.allowShieldBomb=true;
			break;
		case 13:
			initialSetUp(13,135,0.5f,4);
			setFlag(20,20f,0.35f,1.25f,0.2f,1.5f,5,7);
			setFlag(60,25,0.3f,1.4f,0.25f,1.75f,5,7);
			setFlag(105,35,0f,0f,0.25f,1.75f,0,8);
			ClassicStatic.threeStars=7;
			ClassicStatic.allowBasicBomb=true;
			ClassicStatic.allowPoisonJar=true;
			ClassicStatic.allowArrowBomb=true;
			ClassicStatic.allowReverseArrowBomb=true;
			ClassicStatic.allowSpikeBomb=true;
			ClassicStatic.allowShieldBomb=true;
			ClassicStatic.allowSmokeBomb=true;
			break;
		case 14:
			// Level 14 enables only the alien and smoke bombs, with no basic bomb.
			initialSetUp(14,85,0.5f,5);
			setFlag(20,20f,0.35f,1.25f,0.2f,1.5f,5,7);
			setFlag(60,30,0.3f,1.4f,0.3f,1.65f,5,8);
			ClassicStatic.threeStars=7;
			ClassicStatic.allowAlienBomb=true;
			ClassicStatic.allowSmokeBomb=true;
			break;
		case 15:
			initialSetUp(15,85,0.5f,5);
			setFlag(20,20f,0.35f,1.25f,0.2f,1.5f,5,7);
			setFlag(60,30,0.3f,1.4f,0.225f,1.65f,5,7);
			ClassicStatic.threeStars=7;
			ClassicStatic.allowBasicBomb=true;
			ClassicStatic.allowPoisonJar=true;
			ClassicStatic.allowArrowBomb=true;
			ClassicStatic.allowReverseArrowBomb=true;
			ClassicStatic.allowSpikeBomb=true;
			ClassicStatic.allowShieldBomb=true;
			ClassicStatic.allowSmokeBomb=true;
			ClassicStatic.allowAlienBomb=true;
			break;
		case 16:
			initialSetUp(16,85,0.5f,5);
			setFlag(20,20f,0.35f,1.25f,0.2f,1.5f,5,7);
			setFlag(60,30,0.3f,1.4f,0.225f,1.65f,5,7);
			ClassicStatic.threeStars=7;
			ClassicStatic.allowBasicBomb=true;
			ClassicStatic.allowBombServitor=true;
			ClassicStatic.allowArrowBomb=true;
			ClassicStatic.allowSmokeBomb=true;
			break;
		case 17:
			initialSetUp(17,50,0.6f,4);
			setFlag(20,35,0f,0f,0.25f,1.5f,0,7);
			ClassicStatic.threeStars=6;
			ClassicStatic.allowAlienBomb=true;
			ClassicStatic.allowBombServitor=true;
			break;
		case 18:
			initialSetUp(18,135,0.5f,4);
			setFlag(20,20f,0.35f,1.25f,0.225f,1.5f,5,7);
			setFlag(60,25,0.3f,1.4f,0.25f,1.65f,5,7);
			setFlag(105,35,0f,0f,0.275f,1.65f,0,8);
			ClassicStatic.threeStars=8;
			ClassicStatic.allowBasicBomb=true;
			ClassicStatic.allowPoisonJar=true;
			ClassicStatic.allowArrowBomb=true;
			ClassicStatic.allowReverseArrowBomb=true;
			ClassicStatic.allowSpikeBomb=true;
			ClassicStatic.allowShieldBomb=true;
			ClassicStatic.allowSmokeBomb=true;
			ClassicStatic.allowAlienBomb=true;
			ClassicStatic.allowBombServitor=true;
			break;
		}
		// Tells the hint scene to continue into classic play; the endless path sets 2 instead.
		HintSceneScript.levelToLoad = 1;
		Application.LoadLevel ("2.0.HintScene");
	}
	/// <summary>
	/// Writes the level-wide values; each case calls it once, before its setFlag calls.
	/// </summary>
	void initialSetUp(int level,int timer,float spawnRate,int maxBombs){
		ClassicStatic.currentLevel = level;
		ClassicStatic.levelTimer = timer;
		ClassicStatic.startingSpawnRate = spawnRate;
		ClassicStatic.maxBombs = maxBombs;
	}
	void clearGameSetUp(){
		// Empties all eight parallel lists together, so index i in each still describes the same
		// flag.
		ClassicStatic.flag.Clear ();
		ClassicStatic.flagDuration.Clear ();
		ClassicStatic.afterSpawnRate.Clear ();
		ClassicStatic.afterTimeScale.Clear ();
		ClassicStatic.flagSpawn.Clear ();
		ClassicStatic.flagTimeScale.Clear();
		ClassicStatic.afterMaxBombs.Clear();
		ClassicStatic.flagMaxBombs.Clear();
	}
	/// <summary>
	/// Adds one entry to each of the eight parallel lists: the flag's start and duration, the spawn
	/// rate and time scale after it and during it, then the bomb cap after it and during it.
	/// </summary>
	void setFlag(int flag,float duration,float afterSpawnRate, float afterTimeScale,float flagSpawn,float flagTimeScale,int afterMaxBombs,int flagMaxBombs){
		// Each call extends all eight lists by one, so they stay the same length.
		ClassicStatic.flag.Add (flag);
		ClassicStatic.flagDuration.Add (duration);
		ClassicStatic.afterSpawnRate.Add (afterSpawnRate);
		ClassicStatic.afterTimeScale.Add (afterTimeScale);
		ClassicStatic.flagSpawn.Add (flagSpawn);
		ClassicStatic.flagTimeScale.Add (flagTimeScale);
		ClassicStatic.afterMaxBombs.Add (afterMaxBombs);
		ClassicStatic.flagMaxBombs.Add (flagMaxBombs);
	}

	/// <summary>
	/// Only two pages exist, and both directions wrap: previous from page 1 and next from page 2
	/// each jump to the other page.
	/// </summary>
	public void previousPage(){
		if(currentPage==1){
			currentPage=2;
			page1.gameObject.SetActive(false);
			page2.gameObject.SetActive(true);
			pageNumber.text=currentPage.ToString();
		}
		else{
			currentPage--;
			page1.gameObject.SetActive(true);
			page2.gameObject.SetActive(false);
			pageNumber.text=currentPage.ToString();
		}
	}
	public void nextPage(){
		if(currentPage==2){
			currentPage=1;
			page1.gameObject.SetActive(true);
			page2.gameObject.SetActive(false);
			pageNumber.text=currentPage.ToString();
		}
		else{
			currentPage++;
			page1.gameObject.SetActive(false);
			page2.gameObject.SetActive(true);
			pageNumber.text=currentPage.ToString();
		}

	}
	
	
	public void proShopButtonPressed(){
		Application.LoadLevel("1.4.2.ProShop");
	}

	void Update(){
		//Swipe Control
		
		foreach ( Touch touch in Input.touches ) {
			
			switch ( touch.phase ) {
				
			case TouchPhase.Began :
				isSwipe = true;
				fingerStartTime = Time.time;
				fingerStartPos = touch.position;
				break;
				
			case TouchPhase.Canceled :
				isSwipe = false;
				break;
				
			case TouchPhase.Ended :
				
				float gestureTime = Time.time - fingerStartTime;
				float gestureDist = (touch.position - fingerStartPos).magnitude;
				
				// Same swipe test as the wallpaper shop: under 0.5 s, over 50 pixels, and
				// horizontal by more than 1.5 to 1; a rightward swipe goes to the previous page.
				if ( isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist ) {
					Vector2 direction = touch.position - fingerStartPos;
					
					if (  Mathf.Abs( direction.x ) > Mathf.Abs( direction.y ) & (Mathf.Abs( direction.x ))/(Mathf.Abs( direction.y ))>1.5) {
						if ( Mathf.Sign( direction.x ) > 0 ) {
							previousPage();
						}
						else {
							nextPage();
						}
					}
				}
				break;

			// Moved and Stationary phases land here and write a log line on each frame they occur.
			default:
				Debug.Log("ERROR");
				break;
			}
		}
	}
}
