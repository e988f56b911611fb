using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    private static AdManager s_Instance;

    public static AdManager instance
    {
        get
        {
            if (s_Instance == null)
            {

                s_Instance = FindObjectOfType(typeof(AdManager)) as AdManager;
            }

            if (s_Instance == null)
            {
                s_Instance = new GameObject("AdManager").AddComponent(typeof(AdManager)) as AdManager;
            }
            return s_Instance;
        }
    }

    void Start()
    {
        DontDestroyOnLoad(this);
    }

    private BannerView bannerView_gameplay;
    private bool _isEnabledBannerView_gameplay = false;

    public bool isEnabledBannerView_gameplay { get { return _isEnabledBannerView_gameplay; } }

    public void requestBannerView()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
        bannerView_gameplay = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView_gameplay.LoadAd(request);
    }


    public void showBanner(string tag)
    {
#if !UNITY_EDITOR
        if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        if(tag.Equals("gameplay"))
        {
            Debug.Log("show banner gameplay");
            bannerView_gameplay.Show();
            _isEnabledBannerView_gameplay = true;
        } else
        {
            bannerView_gameplay.Hide();
            _isEnabledBannerView_gameplay = false;
        }
#endif
    }

    private InterstitialAd interstitalView;
    
    public void requestInterstitialView()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
        interstitalView = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitalView.LoadAd(request);
    }

    void handleClosed(object sender, System.EventArgs e)
    {
        interstitalView.Destroy();

        requestInterstitialView();
    }

    public void ShowInterstitial(float rate = 1.00f)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StartCoroutine(delayShowInterstitial(rate, 0.0f));
        }
    }

    IEnumerator delayShowInterstitial(float rate, float delay)
    {
        yield return new WaitForSeconds(delay);
        float num = UnityEngine.Random.Range(0.0f, 1.0f);
        if (interstitalView != null && num <= rate)
        {
            if (interstitalView.IsLoaded())
            {
                interstitalView.OnAdClosed += handleClosed;

                interstitalView.Show();
            }
        }
    }
}
