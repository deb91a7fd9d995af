/*
 * Serializable save record of total points, chosen wallpaper, upgrade levels, level stats, high
 * scores with their waves, and wallpaper stats.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class XMLInformation{
	public int totalPoint = 0;
	public int wallpaper = 0;
	public int[] powerUp = new int[8];
	public int[] levelStats = new int[18];
	public int[] highScores = new int[5];
	public int[] highScoreWaves = new int[5];
	public int[] wallpaperStats = new int[24];

	/// <summary>
	/// Copies values element by element into this object's own arrays rather than sharing the
	/// source's, using one loop of 24 gated by each array's length.
	/// </summary>
	public void copyXML(XMLInformation xml){
		totalPoint = xml.totalPoint;
		wallpaper = xml.wallpaper;
		// The source arrays must be at least as long as the counts used here.
		for (int i = 0; i < 24; i++) {
			if (i < 8) {
				powerUp [i] = xml.powerUp [i];
			}
			if (i < 5) {
				highScores [i] = xml.highScores [i];
				highScoreWaves [i] = xml.highScoreWaves [i];
			}
			if (i < 18) {
				levelStats [i] = xml.levelStats [i];
			}
			wallpaperStats [i] = xml.wallpaperStats [i];
		}
	}
}
