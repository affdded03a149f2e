// Stand-in for the AnalySDK analytics plugin (an analytics host): prints each tracked pay event.
using UnityEngine;

namespace com.analysdk.unity3d
{
    public class ALSDKPayEvent
    {
        public int payMoney;
        public string payContent;
    }

    public static class AnalySDK
    {
        public static void trackPayEvent(ALSDKPayEvent payEvent) { Debug.Log("AnalySDK: pay " + payEvent.payMoney + " " + payEvent.payContent); }
    }
}
