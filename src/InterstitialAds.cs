/*
 * Shows a full-screen interstitial unless the stored noadsKey flag is 1. Start loads the first ad
 * and arms a 60-second countdown that Update runs down to set adtimeControl. getInterAds waits in
 * a coroutine until the ad has loaded and then shows it. Closing the ad calls AdsLoad, which
 * destroys that ad and loads a new one.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;

public class InterstitialAds : MonoBehaviour
{
    private InterstitialAd adsObject;
    private string adsPub;

    private float timeLeft;

    public bool adtimeControl;

    public int removeadsControl;


    // Start is called before the first frame update
    void Start()
    {
        removeadsControl = PlayerPrefs.GetInt("noadsKey");
        if (removeadsControl != 1)
        {
            adtimeControl = false;
            timeLeft = 60.0f;
            AdsLoad(null, null);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!adtimeControl && removeadsControl != 1)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0)
            {
                adtimeControl = true;
                timeLeft = 60.0f;
            }
        }
    }

    public void getInterAds()
    {
        StartCoroutine(AdsShow());

    }

    private void AdsLoad(object sender, EventArgs args)
    {

        if (adsObject != null)
        {
            adsObject.Destroy();
        }
        adsPub = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        adsObject = new InterstitialAd(adsPub);
        // Subscribing AdsLoad to its own ad's close event keeps a fresh ad loading after every
        // showing.
        adsObject.OnAdClosed += AdsLoad;
        AdRequest request = new AdRequest.Builder().Build();
        adsObject.LoadAd(request);
    }

    public System.Collections.IEnumerator AdsShow()
    {
        while (!adsObject.IsLoaded())
        {
            yield return null;
        }
        adsObject.Show();
    }
}
