/*
 * Shows the results at the end of an endless run: it opens an interstitial ad, computes the final
 * total as the run's score times a stage multiplier, credits that total to the player's points,
 * and records a new best when earned. A coroutine then animates the numbers in order: stage, raw
 * score, multiplier and total, each counting up over roughly one second. The best stage and points
 * are read before any save, so they show the record from before this run. Buttons go to the shop,
 * restart endless mode or return to the menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.IO;

//สคริปต์บนพื้นของ score
public class EndlessSceneScript : MonoBehaviour {
    public Text stageText;
    public Text pointEarned;

    public Text stageBonus;
    public Text totalPoints;

    public Text bestStage;
    public Text bestPoint;

    /// <summary>
    /// Display counters that the coroutine raises frame by frame toward the real results.
    /// </summary>
    private float currentScore;   //score piont
    private float currentStage;

    private float totalScore;

    void Awake() {
        InterstitialAd showFull = GameObject.Find("FullAds").gameObject.GetComponent<InterstitialAd>();
        showFull.showInterstitial();


        stageText.text = "0";
        pointEarned.text = "0";
        stageBonus.text = string.Empty;
        totalPoints.text = string.Empty;

        stageBonus.gameObject.SetActive(false);
        totalPoints.gameObject.SetActive(false);

        currentScore = 0;
        currentStage = 0;

        // The multiplier starts at 0.9 and grows by 0.1 per stage, so 1000 points at stage 5
        // become 1000 × 1.4, about 1400, then truncated to a whole number.
        totalScore = EndgameStatic.score * (0.9f + 0.1f * EndlessStatic.currentStage);
        totalScore = (int)totalScore;
        addPoint();

        bestStage.text = GlobalStatic.highScore[0].ToString();
        bestPoint.text = GlobalStatic.highScore[1].ToString();

        // highScore holds stage then points; a deeper stage always replaces the record, and on an
        // equal stage only more points do.
        if (EndlessStatic.currentStage > GlobalStatic.highScore[0]) {
            saveHighScore(EndlessStatic.currentStage, EndgameStatic.score);
        }
        if (EndlessStatic.currentStage == GlobalStatic.highScore[0] && EndgameStatic.score > GlobalStatic.highScore[1]) {
            saveHighScore(EndlessStatic.currentStage, EndgameStatic.score);
        }

        StartCoroutine(runningNumber());
    }   //awake

    IEnumerator runningNumber() {
        //stage วิ่ง
        currentStage = 0;
        while (true) {
            // Adding target × deltaTime each frame reaches the target in about one second whatever
            // its size; at stage 0 the loop exits on its first pass.
            currentStage += Time.deltaTime * EndlessStatic.currentStage;
            int _currentStage = (int)currentStage;
            stageText.text = _currentStage.ToString();
            if (currentStage >= EndlessStatic.currentStage) {
                currentStage = EndlessStatic.currentStage;
                stageText.text = currentStage.ToString();
                break;
            }

            yield return null;
        }

        //score ก่อน x
        while (true) {
            if (currentScore < EndgameStatic.score) {
                currentScore += EndgameStatic.score * Time.deltaTime;
                int wholeScore = (int)currentScore;
                pointEarned.text = wholeScore.ToString();
            }
            else {
                // Clamps the last frame's overshoot so the final text shows the exact score.
                if (currentScore >= EndgameStatic.score) {
                    currentScore = EndgameStatic.score;
                    pointEarned.text = currentScore.ToString();
                }
                break;
            }
            yield return null;
        }

        yield return new WaitForSeconds(.5f);

        //เลเวลที่สามารถมาได้ ด้านล่างสุด
        stageBonus.gameObject.SetActive(true);
        float _stageBonus = 0.9f + 0.1f * EndlessStatic.currentStage;
        stageBonus.text = _stageBonus.ToString();

        yield return new WaitForSeconds(.5f);
        totalPoints.gameObject.SetActive(true);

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
    }   //runningNumber

    public void saveHighScore(int stage, int points) {
        XmlSerializer serializer = new XmlSerializer(typeof(int[]));
        // FileMode.Create replaces any earlier file, so only the latest record is kept; the
        // in-memory copy is then updated to match.
        using (FileStream stream = new FileStream(Application.persistentDataPath + "/highScore.xml", FileMode.Create)) {
            serializer.Serialize(stream, new int[] { stage, points });
        }
        GlobalStatic.highScore[0] = stage;
        GlobalStatic.highScore[1] = points;
    }   //save

    void addPoint() {
        // If GlobalStatic.addPoint throws a NullReferenceException, the warning is logged and
        // totalPoint is set to this run's total instead of added to.
        try {
            GlobalStatic.addPoint((int)totalScore);
        }
        catch (System.NullReferenceException ex) {
            Debug.LogWarning(ex.ToString());
            GlobalStatic.totalPoint = (int)totalScore;
        }
    }   //addPoint

    public void upgradeButton() {
        Application.LoadLevel("1.4.ShopBomber");
    }
    /// <summary>
    /// Clears the lose and pause flags and restores normal time, then resets endless state through
    /// newEndless and nextStage before reloading the endless scene.
    /// </summary>
    public void restartButton() {
        PlayerInfo.score = 0;
        PlayerInfo.isLose = false;
        PlayerInfo.isPaused = false;
        Time.timeScale = 1;

        EndlessStatic.newEndless();
        EndlessStatic.nextStage();

        Application.LoadLevel("2.2.EndlessScene");
    }   //restart

    public void menuButton() {
        PlayerInfo.score = 0;
        PlayerInfo.isLose = false;
        PlayerInfo.isPaused = false;
        Time.timeScale = 1;
        Application.LoadLevel("1.2.PlaySelection");
    }
}   //c
