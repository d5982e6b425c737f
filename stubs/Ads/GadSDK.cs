// Stand-in for the Gad ad SDK wrapper: no ad service here, so it prints what it would do.
public class GadSDK {
    public static readonly GadSDK Instance = new GadSDK();

    public void ShowInterstitialAD() {
        System.Console.WriteLine("Gad: show interstitial");
    }
}
