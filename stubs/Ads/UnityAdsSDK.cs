// Stand-in for the Unity Ads SDK wrapper: a video is always ready and is watched to the end, unless a test sets result.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsSDK : MonoBehaviour {
    public ShowResult result = ShowResult.Finished;

    public bool AdsIsReady() {
        return true;
    }

    public void ShowUnityAds(Action<ShowResult> callback) {
        Console.WriteLine("UnityAds: video " + result);
        callback(result);
    }
}
