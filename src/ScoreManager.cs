/*
 * Counts enemy hits and, when the count reaches a target set by the current level, saves the next
 * level, an unlock flag and a cash reward, then shows the completion menu. The target is set one
 * second after Start, and other scripts call hitCount once per hit.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
using UnityEngine.Advertisements;
using Random = UnityEngine.Random;

public class ScoreManager : MonoBehaviour {

    public int Score;
    string hitType;

    public Text totalEnemies;
    public Text hittedEnemies;
    public int enemies;

    public GameObject gameCompleteMenu;

    // Use this for initialization
    void Start () {

        Score = 0;
        hittedEnemies.text = Score.ToString();
        // Until this fires, enemies stays 0, which a positive hit count can never equal.
        Invoke("getEnemiesCounter",1f);

    }


    void getEnemiesCounter()
    {
        int curLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        // For example, level 3 needs 5 hits.
        enemies = curLevel + 2;
        totalEnemies.text = enemies.ToString();
    } 

    public void AddScore(int score, float distance , int suffix)
    {
        score++;
    }

    public void hitCount()
    {
        Score++;

        hittedEnemies.text = Score.ToString();

        // An equality test, so completion is scheduled only on the hit that reaches the target
        // exactly.
        if (Score == enemies)
        {
            Invoke("showComplete",2f);           
        
        }
    }


    void showComplete()
    {

        Chartboost.showInterstitial(CBLocation.LevelComplete);

       int curLevel= PlayerPrefs.GetInt("CurrentLevel", 1);

        // Level 30 goes to 31; any higher level is saved again unchanged.
        if (curLevel <= 30)
        {
            curLevel++;
           
        }

        PlayerPrefs.SetInt("CurrentLevel",curLevel);
        // Uses the level after the increment, so finishing level 4 sets "total5Levels".
        PlayerPrefs.SetInt("total" + curLevel + "Levels",1);

        int userCash = PlayerPrefs.GetInt("UserCash",100);
        // Adds 2000 to the saved cash, which starts at 100 if it was never saved.
        userCash = userCash + 2000;
        PlayerPrefs.SetInt("UserCash", userCash);
        gameCompleteMenu.SetActive(true);
    }

}
