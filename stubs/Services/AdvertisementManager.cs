// Stand-in for the advertising manager: no ads here, it only counts the interstitial requests.
public static class AdvertisementManager
{
    public static int interstitialRequests;

    public static void ProcessInterstitialProgress()
    {
        interstitialRequests++;
    }
}
