// Stand-in for Play Games, Facebook, AppsFlyer, AdWords, OneSignal, OneAudience and UniRate: each call reports what it sends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

internal static class ServiceLog
{
    internal static string Format<T>(Dictionary<string, T> values)
    {
        return values == null ? "{}" : "{" + string.Join(", ", values.Select(p => p.Key + "=" + p.Value)) + "}";
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void Activate()
        {
            // Nothing is registered here, while Play Games' Activate makes itself the platform
            // behind Social.Active.
            Debug.Log("Play Games: activated");
        }
    }
}

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        static FB()
        {
            Engine.OnReset += () => IsInitialized = false;
        }

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            // Here the callback runs before Init returns and onHideUnity is never called, while
            // the Facebook SDK calls onInitComplete later, once its setup completes.
            Debug.Log("FB init");
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Debug.Log("FB app activated");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB event: " + logEvent + (valueToSum.HasValue ? " value " + valueToSum.Value : "") + " " + ServiceLog.Format(parameters));
        }
    }
}

public static class AppsFlyer
{
    /// <summary>
    /// The key is dropped in this stub; AppsFlyer's SDK needs it to send events to the account.
    /// </summary>
    public static void setAppsFlyerKey(string key) { }

    public static void setIsDebug(bool shouldEnable) { }

    public static void setAppID(string appleAppId)
    {
        Debug.Log("AppsFlyer init: app " + appleAppId);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("AppsFlyer event: " + eventName + " " + ServiceLog.Format(eventValues));
    }
}

public static class AdWordsConversionReporter
{
    private static string _conversionId;

    public static void Init(string usageConversionId, bool automatedUsageReporting, string conversionId, string label, string value)
    {
        _conversionId = conversionId;
        Debug.Log("AdWords init: usage " + usageConversionId + ", conversion " + conversionId + "/" + label + " value " + value);
    }

    public static void reportConversion(string label, string value, bool isRepeatable)
    {
        Debug.Log("AdWords conversion: " + _conversionId + "/" + label + " value " + value + (isRepeatable ? ", repeatable" : ""));
    }

    public static void reportRemarketing(Dictionary<string, string> customParameters)
    {
        Debug.Log("AdWords remarketing: " + ServiceLog.Format(customParameters));
    }
}

public class OneSignal
{
    public enum LOG_LEVEL { INFO }

    public enum OSInFocusDisplayOption { None }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static void SetLogLevel(LOG_LEVEL logLevel, LOG_LEVEL visualLevel) { }

    public static UnityBuilder StartInit(string appId, string googleProjectNumber)
    {
        return new UnityBuilder { _appId = appId, _googleProjectNumber = googleProjectNumber };
    }

    public class UnityBuilder
    {
        internal string _appId, _googleProjectNumber;
        private NotificationOpened _notificationOpened;
        private OSInFocusDisplayOption _inFocus;
        private Dictionary<string, bool> _settings;

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            _notificationOpened = handler;
            return this;
        }

        public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption display)
        {
            _inFocus = display;
            return this;
        }

        public UnityBuilder Settings(Dictionary<string, bool> settings)
        {
            _settings = settings;
            return this;
        }

        public void EndInit()
        {
            // The stored open handler is never called here; OneSignal calls it when the user opens
            // a notification.
            Debug.Log("OneSignal init: app " + _appId + ", project " + _googleProjectNumber + ", in focus " + _inFocus + " " + ServiceLog.Format(_settings));
        }
    }
}

public class OSNotificationOpenedResult
{
    public OSNotification notification;
}

public class OSNotification
{
    public OSNotificationPayload payload;
}

public class OSNotificationPayload { }

public class OneAudienceUnity : MonoBehaviour
{
    public void init()
    {
        Debug.Log("OneAudience init");
    }
}

public class UniRate
{
    private static UniRate _instance;

    static UniRate()
    {
        Engine.OnReset += () => _instance = null;
    }

    public static UniRate Instance
    {
        get { return _instance ?? (_instance = new UniRate()); }
    }

    public int eventsUntilPrompt = 3;
    private int _eventCount;

    public event Action OnUserAttemptToRate;
    public event Action OnUserDeclinedToRate;
    public event Action OnUserWantReminderToRate;

    public void LogEvent(bool canPromptForRating)
    {
        _eventCount++;
        if (canPromptForRating && ShouldPromptForRating()) PromptIfNetworkAvailable();
    }

    public bool ShouldPromptForRating()
    {
        // Only the event count is checked here; UniRate also weighs days and uses since install.
        return _eventCount >= eventsUntilPrompt;
    }

    // Nobody can answer a stand-in's prompt, so it ends as "remind me later".
    public void PromptIfNetworkAvailable()
    {
        Debug.Log("UniRate: rate prompt shown");
        OnUserWantReminderToRate?.Invoke();
    }

    public void RateIfNetworkAvailable()
    {
        Debug.Log("UniRate: rate page opened");
        OnUserAttemptToRate?.Invoke();
    }
}
