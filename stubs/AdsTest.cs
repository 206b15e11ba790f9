// Stand-in for AdsTest, the game's ad layer over AdMob, Chartboost and Leadbolt: each call prints which
// ad it would show, and shows none.
using UnityEngine;

public class AdsTest {
	public static void StartSessionLeadBolt () {
		Debug.Log ("(ad) Leadbolt session");
	}

	public static void _ShowAdmobIntertitial () {
		Debug.Log ("(ad) AdMob interstitial");
	}

	public static void _ShowChartboostIntertitial () {
		Debug.Log ("(ad) Chartboost interstitial");
	}

	public static void _ShowLeadboltIntertestial () {
		Debug.Log ("(ad) Leadbolt interstitial");
	}
}
