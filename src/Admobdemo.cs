/*
 * Wraps the Google Mobile Ads Unity plugin in a scene singleton. On Start it initializes the SDK,
 * hooks the shared rewarded-video instance's events, and preloads one rewarded video and one
 * interstitial. Rewarded-video handlers only enqueue actions into callbackQueue, and Update runs
 * them, so game UI and player state change inside Unity's frame loop and not in the SDK callback
 * itself. showRewardVideo stores nowRewardType before showing, because the rewarded, closed and
 * left-application actions all read it later to decide what to do. Interstitials are rebuilt after
 * every close or failed load, and rewarded videos are reloaded after every close or failed load.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using X.UI;

public class admobdemo : MonoBehaviour {
    public enum rewardType {
        rebirth,
        coin,
        energy,
        trial,
        reward,
        rebirthEnergy
    }

    /// <summary>
    /// Assigned in Awake, so it is set before any Start in the scene runs; if several instances
    /// exist, the last one to wake wins.
    /// </summary>
    public static admobdemo Instance;
    /// <summary>
    /// Holds a rewardType value as an int. The rebirth reward sets it to -1, so a close action
    /// queued after that reward sees -1 and skips getSettleData.
    /// </summary>
    public int nowRewardType; //获取广告的类型
    BannerView banner;
    private InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    private string appID = string.Empty;
    private string bannerID = string.Empty;
    private string interstitialID = string.Empty;
    private string videoID = string.Empty;
    private string nativeBannerID = string.Empty;
    private string video2ID = string.Empty;

    private Queue<Action> callbackQueue = new Queue<Action>();

    private void Awake() {
        Instance = this;
    }

    private void Start() {
        Debug.Log("start unity demo-------------");
        initAdmob();
    }

    private void initAdmob() {
        appID = "YOUR_ADMOB_APP_ID";

        bannerID = "YOUR_ADMOB_BANNER_UNIT_ID";
        interstitialID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        videoID = "YOUR_ADMOB_REWARDED_UNIT_ID";

        //初始化sdk
        MobileAds.Initialize(appID);

        // RewardBasedVideoAd.Instance is one shared object, so these handlers are attached once
        // here rather than on every reload.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad +=
            HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdRewarded +=
            HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed +=
            HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication +=
            HandleRewardBasedVideoLeftApplication;

        RequestRewardBasedVideo();

        //请求插页广告，这里简便操作在发起banner请求前请求
        RequestInterstitial();
    }

    /// <summary>
    /// Each call builds a new BannerView. initAdmob never calls this method.
    /// </summary>
    public void RequestBanner() {
        //发起banner请求:appId,宽高,位置
        banner = new BannerView(bannerID, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();
        banner.LoadAd(request);
    }

    public void removeBanner() {
        // Requires RequestBanner to have run first; otherwise banner is null and this throws.
        banner.Destroy();
    }

    //请求插页
    public void RequestInterstitial() {
        //请求插页:appid
        if (interstitial != null) {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(interstitialID);
        AdRequest request = new AdRequest.Builder().Build();

        // Each reload destroys the previous InterstitialAd and builds a new one with fresh
        // handlers; a failed load retries immediately with no delay or limit.
        interstitial.OnAdFailedToLoad +=HandleOnInterAdFailedToLoad;
        interstitial.OnAdClosed += HandleOnInterAdClosed;
        interstitial.LoadAd(request);
    }

    public void HandleOnInterAdClosed(object sender, EventArgs args) {
        //重新请求一个
        RequestInterstitial();
    }

    //处理插页加载失败
    public void HandleOnInterAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        RequestInterstitial();
    }

    //展示插页
    public void ShowInterstitial() {
        // interstitial is only non-null once initAdmob has run from Start, so calling this earlier
        // throws.
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        } else {
            //没有请求到插屏，就重新请求插屏
            RequestInterstitial();
        }
    }

    //请求视屏广告
    public void RequestRewardBasedVideo() {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, videoID);
    }

    //处理视屏加载失败
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        // Retries at once on the next Update, with no delay or retry limit.
        callbackQueue.Enqueue(() =>
         {
            //视频加载失败，尝试重新加载视频
            RequestRewardBasedVideo();
         });
    }


    //处理观看视频关闭
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        callbackQueue.Enqueue(() =>
        {
            // A rebirth video closed without its reward first clearing nowRewardType settles the
            // run through getSettleData.
            if (nowRewardType == (int)rewardType.rebirth)
            {
                GlobalControll.Instance.getSettleData();
            }
            //无论广告被关闭是否看完，重新加载下一个视频
            RequestRewardBasedVideo();
        });
    }


    //处理视屏奖励（在此处分发奖励，因为是异步，避免卡顿）
    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        string type = args.Type;
        double amount = args.Amount;
        callbackQueue.Enqueue(() =>
        {
            // Coin adds 50 to the local player's Role_Coins. Energy adds 200 to the saved source,
            // for example 100 becomes 300, then refreshes both panels that display it. The reward
            // and rebirthEnergy values, and -1, fall through to the error log.
            switch ((rewardType)nowRewardType)
            {
                case rewardType.rebirth:
                    UIRebirthPanel rebirthPanel = XUIManager.Instance.GetUI<UIRebirthPanel>();
                    rebirthPanel.Rebirth(false);
                    nowRewardType = -1;
                    break;
                case rewardType.coin:
                    GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Coins += 50;
                    break;
                case rewardType.energy:
                    GlobalControll.Instance.saveSource(GlobalControll.Instance.getSource() + 200);
                    UIMainPanel mainPanel = XUIManager.Instance.GetUI<UIMainPanel>();
                    mainPanel.showPlayerSource();
                    UIRoleMessage roleMessage = XUIManager.Instance.GetUI<UIRoleMessage>();
                    roleMessage.showSource();
                    break;
                case rewardType.trial:
                    UIRoleMessage trialRoleMessage = XUIManager.Instance.GetUI<UIRoleMessage>();
                    trialRoleMessage.onReceivedTrial();
                    break;
                default:
                    Debug.LogError("RewardVideo Finish, but get the reward error!!!!");
                    break;
            }
        });
    }

    //处理视屏被点击了其他界面
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
        callbackQueue.Enqueue(() =>
        {
            // Leaving the app during a rebirth video hides the rebirth panel and settles the run.
            // The next video is not requested here.
            if (nowRewardType == (int)rewardType.rebirth)
            {
                UIRebirthPanel rebirthPanel = XUIManager.Instance.GetUI<UIRebirthPanel>();
                rebirthPanel.DisAppear();
                GlobalControll.Instance.getSettleData();
            }

        });
    }

    //播放视频广告,播放完成后获取奖励
    public void showRewardVideo(rewardType type) {
        //先存储这次广告的类型

        nowRewardType = (int)type;
        //视频加载完毕，播放广告
        if (rewardBasedVideo.IsLoaded()){
            // If the video is not ready, a load starts but nothing is shown automatically
            // afterward; the caller must call again. nowRewardType keeps the new type in the
            // meantime.
            rewardBasedVideo.Show();
        } else {
            //视频没加载好，则继续加载好再播放
            RequestRewardBasedVideo();
        }
    }

    /// <summary>
    /// Drains every queued action each frame in FIFO order. An action that enqueues another makes
    /// it run in this same loop.
    /// </summary>
    private void Update() {
        while (callbackQueue.Count > 0)
        {
            callbackQueue.Dequeue()();
        }
    }
}
