/*
 * Shows the results after a classic level is won: it opens an interstitial ad, grades the run with
 * one to three stars from remaining health, and multiplies the score by a level bonus and a star
 * bonus. The star count is saved when it beats the level's previous best, the next level's entry
 * is initialised, and the total is credited to the player's points. A coroutine then counts up the
 * level number, reveals stars, counts up the raw score, shows both bonuses at 0.75-second
 * intervals and counts up the total. Buttons go to the shop, reload the classic scene or return to
 * stage selection.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class WinGameScript : MonoBehaviour {
    public Text stageText;
    public Text pointEarned;
    public Text stageBonus;
    public Text starBonus;
    public Text totalPoints;

    /// <summary>
    /// Overwritten by checkStars in Awake, so any value set in the Inspector does not survive.
    /// </summary>
    public int stars;
    public Image[] starImage;

    public float currentScore;
    private float totalScore;

    void Awake() {
        InterstitialAd showFull = GameObject.Find("FullAds").gameObject.GetComponent<InterstitialAd>();
        showFull.showInterstitial();

        // Order matters: checkBonus reads the stars set by checkStars, and updateLevel needs both
        // stars and the totalScore computed by checkBonus.
        checkStars();
        pointEarned.text = string.Empty;
        stageBonus.text = "0";
        starBonus.text = "0";
        totalPoints.text = string.Empty;
        currentScore = 0;

        starBonus.gameObject.SetActive(false);
        stageBonus.gameObject.SetActive(false);

        checkBonus();
        updateLevel();

        StartCoroutine(runningNumber());
    } //aw

    void checkBonus() {
        //bonus ตามเลเวลแผน
        float levelBonus = 0.9f+0.1f*ClassicStatic.currentLevel;        
        stageBonus.text = levelBonus.ToString();

        //bonus ตามจำนวนดาว
        float starsBonus = 1;    //1 star
        // A star count other than 2 or 3 keeps the 1.0 multiplier; with level 3, two stars and
        // 1000 points the total is 1000 × 1.2 × 1.15, about 1380 before truncation.
        if (stars == 2) {
            starsBonus = 1.15f;
        }
        if (stars == 3) {
            starsBonus = 1.4f;
        }
        starBonus.text = starsBonus.ToString();

        //คำนวณ total point
        totalScore = EndgameStatic.score * levelBonus * starsBonus;
        totalScore = (int)totalScore;
    }   //bonus

    void checkStars() {
        // With threeStars at 10, health of 10 or more gives three stars, 5 to 9 gives two, and
        // anything lower gives one.
        if (EndgameStatic.health >= ClassicStatic.threeStars) {
            stars = 3;
        }
        else if (EndgameStatic.health >= ClassicStatic.threeStars/2){
            stars = 2;
        }
        else {
            stars = 1;
        }

        // Health of exactly 1 forces one star even when threeStars is small enough to grant more.
        if (EndgameStatic.health==1) {
            stars = 1;
        }

        foreach (Image i in starImage) {
            i.gameObject.SetActive(false);
        }
        StartCoroutine(showStars());
    }   //check star

    void updateLevel() {
        // Level numbers start at 1, so the current level's entry is at currentLevel - 1; it is
        // rewritten and saved only when the new star count is higher.
        if (stars > LevelSaveLoad.levelInfo[ClassicStatic.currentLevel-1]) {
            LevelSaveLoad.levelInfo[ClassicStatic.currentLevel-1] = stars;
            LevelSaveLoad.SaveXML();
        }
        //ให้ดาวเป็น 0 เผื่อเป็นด่านใหม่ ที่ยังไม่เคยติดดาว
        try {
            // The entry at currentLevel belongs to the following level; it goes from -1 to 0 only
            // once, the first time the level before it is won.
            if (LevelSaveLoad.levelInfo[ClassicStatic.currentLevel] == -1) {
                LevelSaveLoad.levelInfo[ClassicStatic.currentLevel] = 0;
                LevelSaveLoad.SaveXML();
            }
        }
        catch (System.NullReferenceException ex) {
            Debug.Log(ex.ToString());
        }

        try {
            GlobalStatic.addPoint((int)totalScore);
        }
        catch (System.NullReferenceException ex) {
            Debug.LogWarning(ex.ToString());
            GlobalStatic.totalPoint = (int)totalScore;
        }
    }   //update

    IEnumerator runningNumber() {
        /* score จากการ วิ่งเลข ของแต่ละช่อง */

        float currentStage = 0;
        //run stage
        while (true) {
            // Same one-second count-up as the points loops below: the step is proportional to the
            // target, so higher levels count faster.
            currentStage += Time.deltaTime * ClassicStatic.currentLevel;
            int _currentStage = (int)currentStage;
            stageText.text = _currentStage.ToString();
            if (currentStage >= ClassicStatic.currentLevel) {
                currentStage = ClassicStatic.currentLevel;
                stageText.text = currentStage.ToString();
                break;
            }

            yield return null;
        }
        yield return new WaitForSeconds(.75f);
        //run stars
        StartCoroutine(showStars());

        //run point
        while (true) {
            if (currentScore < EndgameStatic.score) {
                currentScore += EndgameStatic.score * Time.deltaTime;
                int wholeScore = (int)currentScore;
                pointEarned.text = wholeScore.ToString();
            }
            else {
                if (currentScore >= EndgameStatic.score) {
                    currentScore = EndgameStatic.score;
                    pointEarned.text = currentScore.ToString();
                }
                break;
            }
            yield return null;
        }
        //final point
        yield return new WaitForSeconds(.75f);
        stageBonus.gameObject.SetActive(true);
        yield return new WaitForSeconds(.75f);
        starBonus.gameObject.SetActive(true);
        yield return new WaitForSeconds(.75f);

        //สรุริ total ที่โดนคูณ bonus
        float _maxScore = 0;
        while (true) {
            if (_maxScore < totalScore) {
                _maxScore += totalScore * Time.deltaTime;
                int wholeScore = (int)_maxScore;
                totalPoints.text = wholeScore.ToString();
            }
            else {
                if (_maxScore >= totalScore) {
                    _maxScore = totalScore;
                    totalPoints.text = _maxScore.ToString();
                }
                break;
            }

            yield return null;
        }
    }

    IEnumerator showStars() {
        int i = 0;
        // Reveals one star image every half second, so starImage needs at least as many entries as
        // stars.
        while (i < stars) {
            yield return new WaitForSeconds(.5f);
            starImage[i].gameObject.SetActive(true);
            i++;
        }
    }

    public void upgradeButton() {
        Application.LoadLevel("1.4.ShopBomber");
    }
    public void restartButton() {
        PlayerInfo.score = 0;
        PlayerInfo.isLose = false;
        PlayerInfo.isPaused = false;
        Time.timeScale = 1;
        Application.LoadLevel("2.1.ClassicScene");
    }
    public void nextStageButton() {
        PlayerInfo.score = 0;
        PlayerInfo.isLose = false;
        PlayerInfo.isPaused = false;
        Time.timeScale = 1;
        Application.LoadLevel("1.3.StageSelection");
    }
}   //c
