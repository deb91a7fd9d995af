/*
 * Runs the wallpaper shop: each of 23 slots has a price label and an owned flag in wallpaperStats,
 * and the label text ("750" or "USE") is what changeWallpaper checks to choose between buying and
 * simply applying. Awake loads ownership from WallpaperStats.xml, fills the labels, then marks
 * slot 0 owned. A purchase takes 750 points from GlobalStatic.totalPoint and writes ownership and
 * points to disk, and any selection also saves the chosen slot. Three pages of slots are shown one
 * at a time, switched by buttons or by horizontal swipes detected in Update.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;

public class CosmesticScript : MonoBehaviour {
	/// <summary>
	/// Slot last applied; written to currentPaper.xml by saveCurrentPaper.
	/// </summary>
	int currentWallpaper;
	public Text yourPoint;
	public Text pageNumber;
	public List<Sprite> wallpaperList=new List<Sprite> ();
	public List<Text> priceList=new List<Text>();
	/// <summary>
	/// 1 means owned and 0 means not; index i lines up with priceList[i] and with sprite
	/// wallpaperList[i + 1].
	/// </summary>
	public int[] wallpaperStats=new int[23];
	int currentPage;
	
	public List <GameObject> pageList=new List<GameObject>();
	private Vector2 fingerStartPos = Vector2.zero;
	
	private bool isSwipe = false;
	private float fingerStartTime  = 0.0f;
	
	private float minSwipeDist  = 50.0f;
	private float maxSwipeTime = 0.5f;
	void Awake(){
		yourPoint.text = GlobalStatic.totalPoint.ToString ();
		currentPage = 1;
		pageNumber.text = currentPage.ToString ();
		loadXML ();
		pageList [0].gameObject.SetActive (true);
		pageList [1].gameObject.SetActive (false);
		pageList [2].gameObject.SetActive (false);
		// Slot 0 is forced to owned after loadXML, because loadXML never reads index 0 from the
		// save file.
		wallpaperStats [0] = 1;
		priceList [0].text = "USE";
		}
	public void changeWallpaper(int number){
		// Example: with 1000 points, pressing a "750" slot applies it, relabels it "USE" and
		// leaves 250 points; with 700 points nothing happens.
		if (priceList[number].text == "750") {
			if(GlobalStatic.totalPoint<750)
				return;
			// The sprite index is one past the slot number, the same offset LoadingUp uses when it
			// restores the saved wallpaper.
			GameObject.Find ("Wallpaper").GetComponent<SpriteRenderer> ().sprite = wallpaperList[number+1];
			priceList[number].text="USE";
			currentWallpaper=number;
			saveCurrentPaper();
			wallpaperStats [number] = 1;
			GlobalStatic.totalPoint -=750;
			yourPoint.text=GlobalStatic.totalPoint.ToString ();
			saveXML();
		} else {
			GameObject.Find ("Wallpaper").GetComponent<SpriteRenderer> ().sprite = wallpaperList[number+1];
			currentWallpaper=number;
			saveCurrentPaper();
		}
	}
	public void backButton(){
		Application.LoadLevel ("1.4.ShopBomber");
	}
	public void proShopButton(){
		Application.LoadLevel ("1.4.2.ProShop");
	}
	public void nextPage(){
		// Pages wrap: next from page 3 goes to page 1, and previous from page 1 goes to page 3.
		pageList [currentPage-1].gameObject.SetActive (false);
		if (currentPage == 3) {
			pageList[0].gameObject.SetActive(true);
			currentPage=1;
		} else {
			currentPage++;
			pageList [currentPage - 1].gameObject.SetActive (true);
		}
		pageNumber.text=currentPage.ToString ();
	}
	public void previousPage(){
		pageList [currentPage - 1].gameObject.SetActive (false);
		if (currentPage == 1) {
			pageList [2].gameObject.SetActive (true);
			currentPage = 3;
				} else {
			currentPage--;
			pageList [currentPage - 1].gameObject.SetActive (true);
		}
		pageNumber.text = currentPage.ToString ();
	}
	public void loadXML(){
		if (File.Exists (Application.persistentDataPath + "/WallpaperStats.xml")) {
						XmlSerializer serializer = new XmlSerializer (typeof(int[]));
						using(var stream = new FileStream (Application.persistentDataPath + "/WallpaperStats.xml", FileMode.Open)){
							int[] temp = (int[])serializer.Deserialize (stream);
							// The copy starts at 1, so the file's entry 0 is ignored; the file
							// must hold at least 23 entries or indexing throws.
							for (int i=1; i<23; i++) {
								wallpaperStats[i]=temp[i];
							}
						}
				} else {
					wallpaperStats[0]=1;
					for (int i=1; i<23; i++) {
						wallpaperStats[i]=0;
					}
				}
		// Labels are rebuilt from the stats in both branches, so "750" marks an unowned slot and
		// "USE" an owned one.
		for (int i=0; i<23; i++) {
			if(wallpaperStats[i]==0)
				priceList[i].text="750";
			else
				priceList[i].text="USE";
		}
	}
	public void saveXML(){
		XmlSerializer serializer=new XmlSerializer(typeof(int[]));
		// FileMode.Create overwrites any earlier file. Points are saved together with ownership,
		// so the 750 spent stays spent after a restart.
		using(var stream=new FileStream(Application.persistentDataPath+"/WallpaperStats.xml",FileMode.Create)){
			int[] temp=new int[23];
			for(int i=0;i<23;i++){
				temp[i]=wallpaperStats[i];
			}
			serializer.Serialize (stream, temp);
		}

		XmlSerializer serializer1 = new XmlSerializer (typeof(int));
		using(var stream1 = new FileStream (Application.persistentDataPath + "/GameInformation.xml", FileMode.Create)){
			serializer1.Serialize (stream1, GlobalStatic.totalPoint);
		}
	}
	public void saveCurrentPaper(){
		XmlSerializer serializer = new XmlSerializer (typeof(int));
		using(var stream = new FileStream (Application.persistentDataPath + "/currentPaper.xml", FileMode.Create)){
			serializer.Serialize (stream, currentWallpaper);
		}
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
				
				// A swipe must end less than 0.5 s after it began and travel more than 50 pixels.
				// The start time and position are shared by all touches, so a second finger's
				// Began replaces them.
				if ( isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist ) {
					Vector2 direction = touch.position - fingerStartPos;
					
					// Counts as horizontal only when |x| is more than 1.5 times |y|. Example: dx =
					// -120 and dy = 40 give a ratio of 3, so nextPage runs. With dy = 0, the float
					// division yields infinity and the test passes.
					if (  Mathf.Abs( direction.x ) > Mathf.Abs( direction.y ) & (Mathf.Abs( direction.x ))/(Mathf.Abs( direction.y ))>1.5) {
						// A finger moving right shows the previous page; moving left shows the
						// next one.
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
