// Stand-in for the ad service's plug-in, which can't be had here: no ad is fetched or shown. It
// prints a line where a loaded interstitial would be shown; showing uses the loaded ad up.
public class AdmobAd
{
	static AdmobAd instance;
	bool interstitialLoaded;

	public static AdmobAd Instance()
	{
		if (instance == null)
			instance = new AdmobAd();
		return instance;
	}

	// What the flag selects belongs to the ad service; here it changes nothing.
	public void LoadInterstitialAd(bool flag)
	{
		interstitialLoaded = true;
	}

	public void ShowInterstitialAd()
	{
		if (!interstitialLoaded)
			return;
		interstitialLoaded = false;
		System.Console.WriteLine("ad: interstitial shown");
	}
}
