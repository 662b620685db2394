/*
 * Runs the bus-selection menu, keeping each bus's ownership in PlayerPrefs keys "Bus{n}Status" (1
 * means owned) and the player's cash in "UserCash", which defaults to 100. busStatus records which
 * bus is shown in the shared busNumber field and sets the buy and select buttons and the price
 * text. The buy, select and unlock handlers then act on that bus, so busStatus must run before
 * them. Busy 1 is always treated as owned, which is why prices are looked up at index busNumber -
 * 2.
 */
using UnityEngine;
using UnityEngine.UI;
public class BusSelectionHandler : MonoBehaviour {

	public GameObject buyButton;
	public GameObject selectbutton;
	int busNumber;
	public Text busPrice;
	/// <summary>
	/// Prices start at bus 2: entry 0 is bus 2's price, so bus 5 uses busPrices[3].
	/// </summary>
	public int[] busPrices;
	int status;
	public Text userCashText;
	/// <summary>
	/// Set to the first instance that wakes; later instances leave it unchanged.
	/// </summary>
	public static BusSelectionHandler busHandler;
	public GameObject carselectionmenu;
	public GameObject levelselectionMenu;
	public GameObject inappSheet;

	void Awake(){
		if (busHandler == null) {
			busHandler = this;
		}

		// Caches the ad here so SelectButtonClicked can show it later.
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.MainMenu);
	}

	void Start () {
		busNumber = 1;
		int isMusicEnable = PlayerPrefs.GetInt ("Music", 0);
		// Music 2 stops, as in the level menu; any other value, also the default, plays.
		if (isMusicEnable != 2) {
			GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Play ();
		} else {
			GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Stop ();
		}
		Time.timeScale = 1;


		// Package Unlock Start
		PlayerPrefs.GetInt("Bus1Status",1);
		PlayerPrefs.GetInt("Bus2Status",0);
		PlayerPrefs.GetInt("Bus3Status",0);
		PlayerPrefs.GetInt("Bus4Status",0);
		PlayerPrefs.GetInt("Bus5Status",0);
		PlayerPrefs.GetInt("Bus6Status",0);
		// Package Unlock End


		// User Cash Management Start
		int userCash = PlayerPrefs.GetInt("UserCash", 100);
		userCashText.text = userCash + " ";
		//User Cash Management End
	}


	public void busStatus(int busNo )
	{
		// GetInt without a default returns 0 for a missing key, so a bus that was never bought
		// reads as locked.
		status = PlayerPrefs.GetInt ("Bus" + busNo + "Status");
		busNumber = busNo;
		if (busNo != 1)
		{
			if (status == 0)
			{
				buyButton.SetActive (true);
				selectbutton.SetActive (false);
				// For example, busNo 3 shows busPrices[1].
				busPrice.text = busPrices [busNo-2] + " ";
			}
			else if (status == 1)
			{
				buyButton.SetActive (false);
				busPrice.text = "Owned";
					selectbutton.SetActive (true);
			}

		}
		else if(busNo == 1)
		{
			buyButton.SetActive (false);
			selectbutton.SetActive (true);
			busPrice.text = "Owned";

		}

	}
	public void buyButtonClicked()
	{
		// User Cash management start
		int userCash = PlayerPrefs.GetInt("UserCash", 100);
		// If cash is too low, nothing happens. With 100 cash and a price of 150, the purchase is
		// skipped with no message.
		if (userCash >= busPrices [busNumber - 2]) {
			YesButtonClickedBuyDialog ();
		} 
		// User Cash management end
	}
	public void YesButtonClickedBuyDialog()
	{

		PlayerPrefs.SetInt ("Bus" + busNumber + "Status", 1);
		print ("BUs" + busNumber + "unlocked");

		// User Cash management start
		int userCash = PlayerPrefs.GetInt("UserCash", 100);
		userCash -= busPrices[busNumber-2];
		PlayerPrefs.SetInt ("UserCash", userCash);
		userCashText.text = userCash + " ";
		// User Cash management end


		selectbutton.SetActive (true);
		buyButton.SetActive (false);
		busPrice.text = "Owned";
	}
	public void SelectButtonClicked()
	{
		// Bus 1 passes this check even when its status key was never written.
		int package = PlayerPrefs.GetInt("Bus" + busNumber + "Status");
		if (package == 1 || busNumber == 1)
		{
			//selected bus
			PlayerPrefs.SetInt("SelectedBus", busNumber);
			carselectionmenu.SetActive (false);
			levelselectionMenu.SetActive (true);
		}
		// The ad is shown whether or not the selection went through.
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.MainMenu);
	}

	/// <summary>
	/// Only adds the given amount to the stored cash and refreshes the label; it does not show an
	/// ad.
	/// </summary>
	public void ShowAd(int cashadded)
	{
		int userCash = PlayerPrefs.GetInt("UserCash", 100);
		userCash += cashadded;
		PlayerPrefs.SetInt ("UserCash", userCash);
		userCashText.text = userCash + " ";
	}

	public void BackButtoClicked()
	{
		carselectionmenu.SetActive (true);
		levelselectionMenu.SetActive (false);
	}

	public void unlockall()
	{
		PlayerPrefs.SetInt ("Bus1Status", 1);
		PlayerPrefs.SetInt ("Bus2Status", 1);
		PlayerPrefs.SetInt ("Bus3Status", 1);
		PlayerPrefs.SetInt ("Bus4Status", 1);
		PlayerPrefs.SetInt ("Bus5Status", 1);
		PlayerPrefs.SetInt ("Bus6Status", 1);


		// Sets the buttons for whichever bus is currently displayed, since all six are now owned.
		selectbutton.SetActive (true);
		buyButton.SetActive (false);
		busPrice.text = "Owned";

	}

	public void unlockAllLevels()
	{
		// 2 is the value senceEnable checks; it then marks all 15 levels unlocked.
		PlayerPrefs.SetInt ("unlockAllLevels", 2);
		LevelHandlerScript.levelHandlerScript.senceEnable ();
	}

	void ShowRewardedAd()
	{
	}
}
