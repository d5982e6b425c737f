// Stand-in for the AdMob SDK wrapper: no ad service here, so it prints what it would do.
public class AdmobSDK {
    public static readonly AdmobSDK Instance = new AdmobSDK();

    public void LoadInterstitial() {
        System.Console.WriteLine("Admob: load interstitial");
    }
}
