// Stand-ins for the Unity services the menu calls: Unity Ads, Unity Analytics and the types of
// Unity IAP that the code names. Each logs what it is asked. No store is here, so nothing is ever
// bought: a purchase is credited only when a caller passes a Product to the game's handler itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;

        /// <summary>Loads the placements, so they are ready.</summary>
        public static void Initialize(string gameId)
        {
            Debug.Log("Unity Ads: initialized");
            ready = true;
        }

        public static bool IsReady(string placementId) => ready;

        /// <summary>The video is watched to its end; its result comes on a later frame.</summary>
        public static void Show(string placementId = "video", ShowOptions options = null)
        {
            Debug.Log("Unity Ads: showing " + placementId);
            Engine.Later(() => options?.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Debug.Log("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + " = " + p.Value)));
    }

    public static class AnalyticsEvent
    {
        public static void ScreenVisit(string screenName) => Debug.Log("Analytics: screen visit " + screenName);
    }
}

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { Unknown }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }
}
