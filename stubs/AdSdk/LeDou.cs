// Stand-in for the LeDou Android ad SDK: a video, when ready, plays and is reported as finished
// (or as closed early, with no reward to send).
using System;

namespace LeDouSDKAD
{
    public class AndroidAdSdk
    {
        Action<string, string> videoCallback;

        public void sdkInit(string appId)
        {
        }

        public void initVideoAd(Action<string, string> callback)
        {
            videoCallback = callback;
        }

        public bool getVideoAdCacheReady(string blockId)
        {
            return AdStandIn.videoReady;
        }

        public void showVideoAd(string blockId)
        {
            if (!AdStandIn.videoReady)
            {
                videoCallback("PlayVideoAdError", blockId);
                return;
            }
            AdStandIn.Play("LeDou", blockId, delegate { videoCallback(AdStandIn.watchedToEnd ? "AggregationVideoAdCanSendReward" : "AggregationVideoAdCannotSendReward", blockId); });
        }
    }
}
