/*
 * Sets up one level and its HUD, then keeps the HUD in step with the player. At start it loads a
 * Chartboost interstitial, turns on one of six guns chosen by the saved "SelectedBus" value, and
 * turns on the child of levelSpwaner that matches the saved "CurrentLevel". Each frame it shows
 * health and ammo while Player exists. Once Player is gone, it shows the game-over panel and an ad
 * one time. ButtonsMenu takes the name of a UI button and pauses, resumes, restarts, goes home,
 * moves to the next level or exits, setting Time.timeScale to match.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PlayerHUD : MonoBehaviour
{
    public GameObject Player;
    public GameObject GameOver;

    private DamageManager damageManager;
    private GunHanddle gunHanddle;
    public GameObject pauseMenu;
   
    public Text HPtext;
    public Text AmmoText;
    public Text totalEnemies;
    public Text hittedEnemies;
   public int hittedEnemiesCounter;
   
    public GameObject gun1;
    public GameObject gun2;
    public GameObject gun3;
    public GameObject gun4;
    public GameObject gun5;
    public GameObject gun6;

    public Transform levelSpwaner;

    GameObject env;

    // Use this for initialization
    void Start()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);

        // Defaults to 1 when the key was never saved; a value outside 1 to 6 turns on no gun.
        int selBus = PlayerPrefs.GetInt("SelectedBus",1);
        if (selBus == 1)
        {
            gun1.SetActive(true);
        }
        if (selBus == 2)
        {
            gun2.SetActive(true);
        }
        if (selBus == 3)
        {
            gun3.SetActive(true);
        }
        if (selBus == 4)
        {
            gun4.SetActive(true);
        }
        if (selBus == 5)
        {
            gun5.SetActive(true);
        }
        if (selBus == 6)
        {
            gun6.SetActive(true);
        }



        int currentLevel = PlayerPrefs.GetInt("CurrentLevel",1);

        // The level is 1-based and the child index is 0-based, so level 3 turns on child index 2.
        levelSpwaner.GetChild(currentLevel - 1).gameObject.SetActive(true);



        if (Player)
        {
            damageManager = Player.GetComponent<DamageManager>();
            gunHanddle = Player.GetComponent<GunHanddle>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's object truth test is false for a destroyed object as well as for null, so the
        // else branch runs after the player object is destroyed.
        if (Player)
        {
            if (HPtext)
            {
                HPtext.text = damageManager.hp.ToString();
            }

            if (AmmoText)
            {
                AmmoText.text = gunHanddle.CurrentGun.Clip + " / " + gunHanddle.CurrentGun.ClipSize;
            }

            if (GameOver)
            {
                GameOver.SetActive(false);
            }
        }
        else
        {
            Player = GameObject.FindGameObjectWithTag("Player");

            MouseLock.MouseLocked = false;

            if (GameOver)
            {
                GameOver.SetActive(true);
                // Clearing the field makes this branch run only once, so the panel and ad appear
                // once per scene load.
                GameOver = null;

                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else
                {
                    // Falls back to the GoogleMobileAdsDemoScript interstitial when Unity Ads has
                    // no ad ready.
                    FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
                }

            }
        }
    }


    public void Tryagain()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // Resets time scale, which the pause button sets to 0, so the reloaded scene does not stay
        // frozen.
        Time.timeScale = 1;
    }

    public void Quit()
    {
        Application.Quit();
    }

   

    public void ButtonsMenu(string btnName) {

        switch (btnName) {

            case "resume":

                Time.timeScale = 1;
                pauseMenu.SetActive(false);

                break;

            case "restart":

                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                Time.timeScale = 1;

                break;

            case "home":

                if (Advertisement.IsReady("rewardedVideo"))
                {
                    Advertisement.Show("rewardedVideo");
                }
                else { FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial(); }

               
                Time.timeScale = 1;
                SceneManager.LoadScene("MainMenu");
                break;

            case "next":
                Time.timeScale = 1;
                // This read has no default, so a missing key gives 0.
                int currentLevel = PlayerPrefs.GetInt("CurrentLevel");

                // For any other value the same scene is reloaded, and its Start reads the level
                // that ScoreManager.showComplete already saved.
                if (currentLevel == 16)
                {
                    // Completing level 15 stored 16. The int overload excludes the upper bound, so
                    // after level 15 the next level is random from 1 to 14.
                    PlayerPrefs.SetInt("CurrentLevel",Random.Range(1, 15));
                }
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);





                break;

            case "Exit":
                Application.Quit();

                break;

            case "pause":

                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else { FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial(); }
                // A time scale of 0 stops time-scaled movement until "resume" sets it back to 1.
                Time.timeScale = 0;
                pauseMenu.SetActive(true);
                


                break;


        }



    }


}
