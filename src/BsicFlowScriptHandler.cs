/*
 * Drives the main menu: button callbacks switch between the level menu and the bus selection menu,
 * open store pages and quit the app. Awake sets up ads and caches the settings panel, Start hides
 * bus selection, and Update shows an ad then quits on Escape.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BsicFlowScriptHandler : MonoBehaviour
{
    GameObject settingMenu;
    public GameObject busSelectionMenu;
    public GameObject levelMenu;
    public GameObject bgMusic;


    void Awake()
    {
        Advertisement.Initialize("YOUR_GAME_ID", false);
        // GameObject.Find only returns active objects, so the settings panel must be active when
        // Awake runs or later clicks hit a null reference.
        settingMenu = GameObject.Find("Settingmeu");
    }
    void Start()
    {
        // Bus selection starts hidden; PlayButtonClicked and levelBcakButtonCall show it, and
        // backbutton hides it again.
        busSelectionMenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        Advertisement.Show();
            Application.Quit();
        }
    }
    public void QuitClicked()
    {
        Application.Quit();
    }
    public void settingButtonClicked()
    {
       settingMenu.SetActive(true);
    }
    public void MoreAppsClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void rateDialogue()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }
    public void PlayButtonClicked()
    {
        busSelectionMenu.SetActive(true);
        levelMenu.SetActive(false);

    }
    public void levelBcakButtonCall()
    {
        levelMenu.SetActive(false);
        busSelectionMenu.SetActive(true);
        // Relies on the static LevelHandlerScript.levelHandlerScript being set before this button
        // is pressed.
        LevelHandlerScript.levelHandlerScript.backButtonClicked();
    }
    public void backBauttonClicked()
    {

        Application.Quit();
    }
    public void backbutton()
    {
         levelMenu.SetActive(true);
        busSelectionMenu.SetActive(false);
    }

}
