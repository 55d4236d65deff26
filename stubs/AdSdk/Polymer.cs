// Stand-in for the Polymer (UPLTV) ad SDK: the callbacks the game sets, and a reward video that,
// when ready, opens, is watched to the end (reward given) or closed early (abandoned), and closes.
using System;

namespace Polymer
{
    public static class UPSDK
    {
        public static Action<bool, string> UPSDKInitFinishedCallback;
        public static Action<string, string> UPInterstitialDidClickCallback;
        public static Action<string, string> UPInterstitialDidCloseCallback;
        public static Action<string, string> UPInterstitialDidShowCallback;
        public static Action<string, string> UPBannerDidShowCallback;
        public static Action<string, string> UPBannerDidClickCallback;
        public static Action<string, string> UPBannerDidRemoveCallback;
        public static Action<string, string> UPRewardDidOpenCallback;
        public static Action<string, string> UPRewardDidClickCallback;
        public static Action<string, string> UPRewardDidCloseCallback;
        public static Action<string, string> UPRewardDidGivenCallback;
        public static Action<string, string> UPRewardDidAbandonCallback;
        public static Action<string> UPExitAdDidShowCallback;
        public static Action<string> UPExitAdDidClickCallback;
        public static Action<string> UPExitAdDidClickMoreCallback;
        public static Action<string> UPExitAdOnExitCallback;
        public static Action<string> UPExitAdOnCancelCallback;

        internal static void Call(Action<string, string> callback, string placeId, string msg)
        {
            if (callback != null)
            {
                callback(placeId, msg);
            }
        }
    }

    public static class PolyBaseApi
    {
        static Action<string, string> loadSuccess;
        static Action<string, string> loadFail;

        public static string initPolyAdSDK(int zone)
        {
            if (UPSDK.UPSDKInitFinishedCallback != null)
            {
                // This stub always reports a successful init, at once and inside the call. The
                // real SDK passes false to this callback when init fails.
                UPSDK.UPSDKInitFinishedCallback(true, "stand-in");
            }
            return "init stand-in sdk, zone " + zone;
        }

        public static void setCustomerIdForAndroid(string customerId)
        {
        }

        public static void runCallbackAfterAppFocus(bool run)
        {
        }

        public static void setRewardVideoLoadCallback(Action<string, string> success, Action<string, string> fail)
        {
            loadSuccess = success;
            loadFail = fail;
            UPSDK.Call(AdStandIn.videoReady ? loadSuccess : loadFail, "reward", "stand-in");
        }

        public static bool isRewardReady()
        {
            return AdStandIn.videoReady;
        }

        public static void showRewardAd(string placeId)
        {
            if (!AdStandIn.videoReady)
            {
                UPSDK.Call(UPSDK.UPRewardDidAbandonCallback, placeId, "not ready");
                return;
            }
            UPSDK.Call(UPSDK.UPRewardDidOpenCallback, placeId, "open");
            AdStandIn.Play("Polymer", placeId, delegate
            {
                if (AdStandIn.watchedToEnd)
                {
                    UPSDK.Call(UPSDK.UPRewardDidGivenCallback, placeId, "given");
                }
                else
                {
                    UPSDK.Call(UPSDK.UPRewardDidAbandonCallback, placeId, "abandon");
                }
                UPSDK.Call(UPSDK.UPRewardDidCloseCallback, placeId, "close");
            });
        }
    }
}
