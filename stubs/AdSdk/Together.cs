// Stand-in for the Together (YoMob) ad SDK: callbacks the game sets, a video when one is ready.
using System;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> CPAdLoadedCallback;
        public static Action<string> VideoAdLoadedCallback;
        public static Action<string> AdShowSuccessCallback;
        public static Action<string> AdShowFailedCallback;
        public static Action<string> AdCompleteCallback;
        public static Action<string> AdCloseCallback;
        public static Action<string> AdClickCallback;
        public static Action<string> AdRewardSuccessCallback;
        public static Action<string> AdRewardFailedCallback;

        static void Call(Action<string> callback, string msg)
        {
            if (callback != null)
            {
                callback(msg);
            }
        }

        public static void Initialize(string appId, string channelId)
        {
            Call(SDKInitFinishedCallback, appId);
        }

        /// <summary>The paying-user tier (the game's TGPayingUser) is only noted.</summary>
        public static void TagPayingUser(Enum payingUser, string currency, float currencyPrice, float unitPrice)
        {
        }

        public static void PreloadAd()
        {
            Call(AdStandIn.videoReady ? PreloadAdSuccessCallback : PreloadAdFailedCallback, "preload");
            if (AdStandIn.videoReady)
            {
                Call(VideoAdLoadedCallback, "video");
            }
        }

        public static bool CouldShowAd(string sceneId)
        {
            return AdStandIn.videoReady;
        }

        /// <summary>No cross-promotion picture is cached here.</summary>
        public static string GetCPImagePath(string sceneId)
        {
            return null;
        }

        public static void ShowCPView(string sceneId)
        {
        }

        public static void ReportCPClose(string sceneId)
        {
        }

        public static void ShowTestView(string sceneId)
        {
        }

        public static void ShowAd(string sceneId)
        {
            if (!AdStandIn.videoReady)
            {
                Call(AdShowFailedCallback, sceneId);
                return;
            }
            Call(AdShowSuccessCallback, sceneId);
            AdStandIn.Play("TGSDK", sceneId, delegate
            {
                Call(AdCompleteCallback, sceneId);
                // Here every video that plays earns the reward, because AdStandIn.watchedToEnd is
                // not read. The real SDK can call AdRewardFailedCallback instead.
                Call(AdRewardSuccessCallback, sceneId);
                Call(AdCloseCallback, sceneId);
            });
        }
    }
}
