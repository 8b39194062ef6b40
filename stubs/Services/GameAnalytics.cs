// Stand-in for the GameAnalytics SDK (namespace GameAnalyticsSDK): no network; each event is
// logged as one line beginning "GameAnalytics: ".
using System;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GA_Progression
    {
        public enum GAProgressionStatus
        {
            GAProgressionStatusUndefined,
            GAProgressionStatusStart,
            GAProgressionStatusComplete,
            GAProgressionStatusFail
        }
    }

    public class GA_Resource
    {
        public enum GAResourceFlowType { GAResourceFlowTypeSource, GAResourceFlowTypeSink }
    }

    public class GA_Error
    {
        public enum GAErrorSeverity
        {
            GAErrorSeverityDebug,
            GAErrorSeverityInfo,
            GAErrorSeverityWarning,
            GAErrorSeverityError,
            GAErrorSeverityCritical
        }
    }

    public static class GameAnalytics
    {
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId,
            string cartType, string receipt, string signature)
        {
            // The receipt and signature are ignored here and nothing is validated, unlike the real
            // SDK, which can send them for receipt validation.
            Log("business " + itemType + ":" + itemId + " " + amount + " " + currency + " cart " + cartType + " (Google Play)");
        }

        public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount,
            string itemType, string itemId)
        {
            Log("resource " + Short(flowType, "GAResourceFlowType") + " " + Number(amount) + " " + currency + " " + itemType + ":" + itemId);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus,
            string progression01, string progression02)
        {
            NewProgressionEvent(progressionStatus, progression01, progression02, string.Empty, 0);
        }

        /// <summary>Empty progression parts are left out; a score of 0 is not shown.</summary>
        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus,
            string progression01, string progression02, string progression03, int score)
        {
            string progression = string.Join(":",
                Array.FindAll(new[] { progression01, progression02, progression03 }, p => !string.IsNullOrEmpty(p)));
            Log("progression " + Short(progressionStatus, "GAProgressionStatus") + " " + progression
                + (score != 0 ? " score " + score : ""));
        }

        public static void NewDesignEvent(string eventName)
        {
            Log("design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Log("design " + eventName + " " + Number(eventValue));
        }

        public static void NewErrorEvent(GA_Error.GAErrorSeverity severity, string message)
        {
            Log("error " + Short(severity, "GAErrorSeverity") + " " + message);
        }

        /// <summary>
        /// Any value is logged here, unlike the real SDK, which rejects a value not listed among
        /// the dimension values set in its settings.
        /// </summary>
        public static void SetCustomDimension01(string customDimension)
        {
            Log("custom dimension 01 " + customDimension);
        }

        public static void SetCustomDimension02(string customDimension)
        {
            Log("custom dimension 02 " + customDimension);
        }

        public static void SetCustomDimension03(string customDimension)
        {
            Log("custom dimension 03 " + customDimension);
        }

        static void Log(string text)
        {
            Debug.Log("GameAnalytics: " + text);
        }

        // An enum member without its common prefix, e.g. "Start" for GAProgressionStatusStart.
        static string Short(Enum value, string prefix)
        {
            return value.ToString().Substring(prefix.Length);
        }

        static string Number(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
