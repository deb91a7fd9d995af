/*
 * Keeps game-wide progress in static fields and saves part of it as XML files in Unity's
 * persistent data folder. addPoint adds to totalPoint and then rewrites the points file. LoadXML
 * reads points, power-ups, wallpaper, high scores and the ads flag, each from its own file. When a
 * file is absent, that value is reset to zero or false. saveXML writes only totalPoint.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public static class GlobalStatic {

	public static bool removeAds;
	public static int totalPoint;
	public static int wallpaper;

	/// <summary>
	/// LoadXML copies into this array rather than replacing it. The stored array must hold at least
	/// 8 entries.
	/// </summary>
	public static int[] powerUp = new int[8];
	/// <summary>
	/// LoadXML takes only entries 0 and 1 from the stored array.
	/// </summary>
	public static int[] highScore = new int[2];
	public static int[] levelStats = new int[18];
	public static int[] wallpaperStats = new int[24];

	public static int heartPoint, heartCooldown;
	public static int destroyPoint, destroyCooldown;

	public static void addPoint(int point) {
		totalPoint+=point;
		// Saving on every call keeps the points file in step with totalPoint after each award.
		saveXML ();
	}

	public static void   saveXML()
	{
		var serializer = new XmlSerializer (typeof(int));
		// FileMode.Create overwrites any existing file, so it holds just the latest single-int
		// document.
		using (var stream = new FileStream (Application.persistentDataPath + "/GameInformation.xml", FileMode.Create)) {
			serializer.Serialize (stream, totalPoint);
		}
	}

	public static void LoadXML(){

		/*-----------------------------------------------------------------------------------
		Load Current point
		---------------------------------------------------------------------------------- */
		if ((System.IO.File.Exists (Application.persistentDataPath + "/GameInformation.xml")) == true) {
			var serializer = new XmlSerializer (typeof(int));
			using (var stream = new FileStream (Application.persistentDataPath + "/GameInformation.xml", FileMode.Open)) {
				// The file must contain an int document in the form saveXML writes, or the cast
				// fails.
				totalPoint = (int)serializer.Deserialize (stream);
			}
		} else {
			// A first run with no file starts from zero points.
			totalPoint = 0;
		}

		/*-----------------------------------------------------------------------------------
		Load PowerUps
		---------------------------------------------------------------------------------- */
		if ((File.Exists (Application.persistentDataPath + "/PowerUpInfo.xml")) == true) {
			var serializer = new XmlSerializer (typeof(int[]));
			using (var stream = new FileStream (Application.persistentDataPath + "/PowerUpInfo.xml", FileMode.Open)) {
				int[] temp = (int[])serializer.Deserialize (stream);
				// Copying element by element keeps the same array object that other code may hold.
				for (int i = 0; i < 8; i++) {
					powerUp [i] = temp [i];
				}
			}
		} else {
			// With no saved file, all 8 power-up counts start at zero.
			for (int i = 0; i < 8; i++) {
				powerUp [i] = 0;
			}
		}

		/*-----------------------------------------------------------------------------------
		Load Current Wallpaper
		---------------------------------------------------------------------------------- */
		if ((File.Exists (Application.persistentDataPath + "/currentPaper.xml")) == true) {
			var serializer = new XmlSerializer (typeof(int));
			using (var stream = new FileStream (Application.persistentDataPath + "/currentPaper.xml", FileMode.Open)) {
				wallpaper = (int)serializer.Deserialize (stream);
			}
		} else {
			wallpaper = 0;
		}
		/*-----------------------------------------------------------------------------------
		Load High score
		---------------------------------------------------------------------------------- */
		if ((File.Exists (Application.persistentDataPath + "/highScore.xml")) == true) {
			var serializer = new XmlSerializer (typeof(int[]));
			using (var stream = new FileStream (Application.persistentDataPath + "/highScore.xml", FileMode.Open)) {
				int [] temp = (int [])serializer.Deserialize (stream);
				highScore[0]=temp[0];
				highScore[1]=temp[1];
			}
		} else {
			highScore[0]=0;
			highScore[1]=0;
		}

		/*-----------------------------------------------------------------------------------
		Load remove ads informatio
		---------------------------------------------------------------------------------- */
		if ((File.Exists (Application.persistentDataPath + "/ads.xml")) == true) {
			var serializer = new XmlSerializer (typeof(bool));
			using (var stream = new FileStream (Application.persistentDataPath + "/ads.xml", FileMode.Open)) {
				// The file holds one serialized bool; when it is absent, ads stay enabled (false).
				removeAds = (bool)serializer.Deserialize (stream);
			}
		} else {
			removeAds = false;
		}
	}
}
