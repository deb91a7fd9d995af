/*
 * Paints each stage button from its saved state: the lock sprite with the label hidden, or the
 * open or one-to-three-star sprite with the label shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageDisplayer : MonoBehaviour {
	public Sprite locked;
	public Sprite unlocked;
	public Sprite oneStar;
	public Sprite twoStars;
	public Sprite threeStars;
	public List<Button>  levelList=new List<Button>();
	public List<Text>   textList=new List<Text>();
	// Use this for initialization
	void Start () {
		// Reads totalLevel and levelInfo in Start, after the scene's Awake calls have run; in a
		// scene with StageSceneButtons, its Awake has set totalLevel to 18 by then.
		for(int i=0;i<StageSceneButtons.totalLevel;i++){
			levelDisplay(i,LevelSaveLoad.levelInfo[i]);
		}

	}
	void levelDisplay(int level,int state){
		switch (state) {
		case -1:
			levelList[level].GetComponent<Image>().sprite=locked;
			textList[level].gameObject.SetActive(false);
			break;
		case 0:
			levelList[level].GetComponent<Image>().sprite=unlocked;
			textList[level].gameObject.SetActive(true);
			break;
		case 1:
			levelList[level].GetComponent<Image>().sprite=oneStar;
			textList[level].gameObject.SetActive(true);
			break;
		case 2:
			levelList[level].GetComponent<Image>().sprite=twoStars;
			textList[level].gameObject.SetActive(true);
			break;
		case 3:
			levelList[level].GetComponent<Image>().sprite=threeStars;
			textList[level].gameObject.SetActive(true);
			break;
		// A value outside -1 to 3 leaves the button's sprite and label unchanged.
		default:
			Debug.LogError("?????");
			break;
		}
	}
}
