/*
 * Wires the game to the TGSDK ad service. Awake initialises the SDK, whose finished callback tags
 * the paying-user level. It then calls PreloadAd, which registers every ad callback before asking
 * the SDK to preload. ShowAd grants the player five extra years as soon as an ad is available and
 * sets ifNeedPlayAd. ShowLoadingAD later plays that ad once and clears the flag. isClicked blocks
 * repeat requests until a callback for show failure, completion, close, click or reward clears it.
 */
using UnityEngine;

public class YoMob : MonoBehaviour
{
    /// <summary>
    /// Set by ShowAd, and cleared only by the ad result callbacks.
    /// </summary>
    private bool isClicked = false;

    /// <summary>
    /// Set by HandleShowResult and cleared by ShowLoadingAD, so one grant plays one ad.
    /// </summary>
    private bool ifNeedPlayAd;

    string sceneid = "YOUR_SCENE_ID";

    void Awake()
    {

        // Initialize Together Sdk
        Together.TGSDK.SDKInitFinishedCallback = (msg) =>
        {
            // 设置当前付费用户类型 stdPrice 货币价格 unitPrice 单次付费价格
            Together.TGSDK.TagPayingUser(Together.TGPayingUser.TGMediumPaymentUser, "CNY", 0.00f, 0.00f);
            // Sdk init success
            Log("TGSDK finished : " + msg);
        };


        // The init-finished callback is assigned above, before this call, so it is already in
        // place when the SDK reports completion.
        Together.TGSDK.Initialize("YOUR_APP_ID", "YOUR_CHANNEL_ID");

        // 预加载广告
        PreloadAd();
    }

    public void Log(string message)
    {
    }


    public void PreloadAd()
    {
        Together.TGSDK.PreloadAdSuccessCallback = (msg) =>
        {
            Log("PreloadAdSuccessCallback : " + msg);
        };

        Together.TGSDK.PreloadAdFailedCallback = (msg) =>
        {
            Log("PreloadAdFailedCallback : " + msg);
        };

        Together.TGSDK.CPAdLoadedCallback = (msg) =>
        {
            Log("CPAdLoadedCallback : " + msg);
        };

        Together.TGSDK.VideoAdLoadedCallback = (msg) =>
        {
            Log("VideoAdLoadedCallback : " + msg);
        };

        Together.TGSDK.AdShowSuccessCallback = (msg) =>
        {
            Log("AdShowSuccessCallback : " + msg);
        };

        Together.TGSDK.AdShowFailedCallback = (msg) =>
        {
            Log("AdShowFailedCallback : " + msg);
            // Clearing the flag on failure lets the player try again.
            isClicked = false;
        };

        Together.TGSDK.AdCompleteCallback = (msg) =>
        {
            Log("AdCompleteCallback : " + msg);
            isClicked = false;
        };

        Together.TGSDK.AdCloseCallback = (msg) =>
        {
            Log("AdCloseCallback : " + msg);
            isClicked = false;
        };

        Together.TGSDK.AdClickCallback = (msg) =>
        {
            Log("AdClickCallback : " + msg);
            isClicked = false;
        };

        Together.TGSDK.AdRewardSuccessCallback = (msg) =>
        {
            Log("AdRewardSuccessCallback : " + msg);
            isClicked = false;
        };

        Together.TGSDK.AdRewardFailedCallback = (msg) =>
        {
            Log("AdRewardFailedCallback : " + msg);
            isClicked = false;
        };

        // Preload Ad
        Together.TGSDK.PreloadAd();
    }

    // Show Ad
    public void ShowAd()
    {
        // Taps are ignored while an earlier request is still waiting for its result callback.
        if (isClicked)
        {
            return;
        }
        // The reward is handed out here, before any ad has played. Showing the ad is left to
        // ShowLoadingAD.
        if (Together.TGSDK.CouldShowAd(sceneid))
        {
            isClicked = true;
            HandleShowResult();
        }
        else
        {
            Log("Scene " + sceneid + " could not to show");
        }
    }

    public void ShowLoadingAD()
    {
        // This does nothing unless a reward was granted since the last call. The CP view is shown
        // only when the SDK returns a non-null image path, and the video ad is requested either
        // way.
        if (ifNeedPlayAd)
        {
            string cpImagePath = Together.TGSDK.GetCPImagePath(sceneid);
            if (cpImagePath != null)
            {
                Log("cpImagePath : " + cpImagePath);
                Together.TGSDK.ShowCPView(sceneid);
                Together.TGSDK.ReportCPClose(sceneid);
            }
            Together.TGSDK.ShowAd(sceneid);
            ifNeedPlayAd = false;
        }
    }

    public void ShowTestView()
    {
        Together.TGSDK.ShowTestView(sceneid);
    }

    private void HandleShowResult()
    {
        // When no Player is found, no years are added and no ad is queued.
        Player m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        if (m_Player != null)
        {
            m_Player.AddMaxYear(5);
            ifNeedPlayAd = true;
        }
    }
}
