/*
 * Shows the level-select menu, hiding each of the 15 lock objects whose level has PlayerPrefs
 * "total{i}Levels" equal to 1. senceEnable runs on Start and also from
 * BusSelectionHandler.unlockAllLevels through the static instance. Clicking a level stores it as
 * "CurrentLevel" and loads the scene "Level1".
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHandlerScript : MonoBehaviour {


	public GameObject[] locks;
	int levelno;

	int currentLevel ;


    public static LevelHandlerScript levelHandlerScript;
    public static bool isRewardedVideoClicked;
    void Awake()
	{
		if (levelHandlerScript == null) {
			levelHandlerScript = this;
		}
	}

	// Use this for initialization
	void Start () {
		currentLevel = 1;

       if(PlayerPrefs.GetInt("Music",1) == 1)
		{
			GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Play ();
			

		}
        // A stored value other than 1 or 2 neither starts nor stops the music.
        if (PlayerPrefs.GetInt("Music", 1) == 2)
        {
            GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Stop ();
		}
     
		Time.timeScale = 1;
        PlayerPrefs.GetInt("unlockAllLevels", 1);


        isRewardedVideoClicked = false;
		senceEnable ();
	}
	
	public void levelButtonClicked(int levelNo)
	{
		PlayerPrefs.SetInt ("CurrentLevel", levelNo);

		GameObject.Find ("Loading").GetComponent<Image> ().enabled = true;
		print (levelNo);
		// Every level loads the same scene, which reads the chosen level from "CurrentLevel".
		Application.LoadLevel ("Level1");
	}
	public void backButtonClicked()
	{
		this.gameObject.SetActive (false);
	}



	//Package Unlock Start
	public  void senceEnable()
	{
		// locks needs at least 15 entries; lock i-1 belongs to level i.
		for (int i = 0; i < 15; i++) {
			locks [i].SetActive (true);
		}
		// Level 1 is always unlocked.
		PlayerPrefs.SetInt("total1Levels",1);

		for (int i = 1; i <= 15; i++) {
			if (PlayerPrefs.GetInt ("unlockAllLevels", 1) == 2) {
				// Writes each level's key, so these unlocks persist even if the flag later
				// changes.
				PlayerPrefs.SetInt ("total"+i+"Levels", 1);
			}
			if (PlayerPrefs.GetInt ("total" + i + "Levels") == 1) {
				locks [i - 1].SetActive (false);
				print ("here");

			} else {
				locks [i - 1].SetActive (true);
				print ("here");
			}
		}
	}
	//Package Unlock End
}
