// Stand-in for the Google Mobile Ads script in the level: prints the interstitial it shows.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial() => print("Google interstitial shown");
}
