using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

public class ADmanager : MonoBehaviour {

    public bool bannerok = false;
    public bool bannerdone = false;

    public GameObject Purchaser;
    private Purchaser purchaser;
    public GameObject Btn;
    public GameObject Screenback;
    public GameObject Btnback;
    public GameObject Adalert;
    public GameObject TutorialM;
    private CanvasPosition btn;
    private CanvasPosition screen;
    private Alert adalert;
    private Tutorial tutorial;

    public bool beforeloadingadcheck = false;

    private BannerView bannerView;
    private RewardBasedVideoAd rewardBasedVideo;

    private float screenplusy;
    private float buttonplusy;
    private float screenratio;
    void Awake()
    {
        float height = Screen.height;
        float width = Screen.width;
        screenratio = height/width;

        
    }
    void Start()
    {
        screenplusy = 2.5f;
        buttonplusy = 120f;
        if (screenratio > 1.8) { screenplusy = 2.5f+(screenratio-1.8f)*7.5f; buttonplusy = 120f + (screenratio - 1.8f) * 360f;  }
        else { transform.localScale = new Vector3(1, 1, 0); }
        purchaser = Purchaser.GetComponent<Purchaser>();
        adalert= Adalert.GetComponent<Alert>();
        tutorial= TutorialM.GetComponent<Tutorial>();
      
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.RequestRewardBasedVideo();

        StartCoroutine(Bannercheck());
    }
    public IEnumerator Bannercheck() {
        while (true)
        {
                    
            if (purchaser.noad) break;
            if (!bannerok && !purchaser.noad && tutorial.scnum > 11)
            {
                RequestBanner();
            }
            yield return new WaitForSeconds(0.5f);
            if (bannerok&&!bannerdone)
            {
                bannerdone = true;           
                Screenback.transform.localPosition = new Vector3(Screenback.transform.localPosition.x, Screenback.transform.localPosition.y + screenplusy, 1);
                Btn.transform.localPosition = new Vector3(Btn.transform.localPosition.x, Btn.transform.localPosition.y + buttonplusy, 1);
                 Btnback.SetActive(false);
                if (beforeloadingadcheck) Adscreeanchange();
                break;

            }
            else yield return new WaitForSeconds(2f);


        }
        
    }
    
    public void Adscreeanchange() {
        Debug.Log("스크린변경 및 광고삭제");
        Screenback.transform.localPosition = new Vector3(Screenback.transform.localPosition.x, Screenback.transform.localPosition.y - screenplusy, 1);
        Btn.transform.localPosition = new Vector3(Btn.transform.localPosition.x, Btn.transform.localPosition.y - buttonplusy, 1);
        Btnback.SetActive(true);
        HideBannerView();
       

    }
    public void HideBannerView() {
        bannerView.Hide();
    }
    public void Playadmobbtn() {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            Adalert.SetActive(true);
            adalert.FadeIn();
        }
    }
    public bool Playadmob() {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            return true;
        }
        else
        {
            Adalert.SetActive(true);
            adalert.FadeIn();
            return false;
        }
    }


    private void RequestBanner()
    {
#if UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
                string adUnitId = "YOUR_IOS_BANNER_AD_UNIT_ID";
#else
                string adUnitId = "unexpected_platform";
#endif

        // The check loop asks again after a failed load, so the earlier view goes first.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView= new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
       
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // load the banner with the request.
        bannerView.LoadAd(request);
    }
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        bannerok = true;
        Debug.Log(bannerok + "배너광고로딩성공");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        bannerok = false;
        Debug.Log(bannerok + "배너광고로딩실패");
    }
    private void RequestRewardBasedVideo()
    {
        // Called when the video is closed.
        this.rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

        // Create an empty ad request.


#if UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "ca-app-pub-3940256099942544/1712485313";
#else
        string adUnitId = "unexpected_platform";
#endif
        this.rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        AdRequest request = new AdRequest.Builder().Build();
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Debug.Log("시청완료");
    }
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        RequestRewardBasedVideo();
    }
}
