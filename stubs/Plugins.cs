// Stand-ins for the plugins that the game's scripts call: the Java bridge to the Android ad plugin
// (AndroidJavaObject), the Heyzap ad SDK (HeyzapAds, HZInterstitialAd) and UnityScript's Array.
// The ads only print what they are asked; nothing is shown and nothing is paid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        bool interstitialRequested;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("ads: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "playintads") interstitialRequested = true;
        }

        // The one query the game asks: an interstitial counts as loaded once it was requested.
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)(object)(methodName == "isInterstitialLoaded" && interstitialRequested);
        }
    }
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int flags)
    {
        Console.WriteLine("ads: HeyzapAds.start(" + publisherId + ", " + flags + ")");
    }
}

public static class HZInterstitialAd
{
    public static void show(string tag)
    {
        Console.WriteLine("ads: HZInterstitialAd.show(" + tag + ")");
    }
}

namespace UnityScript.Lang
{
    // A list of objects whose indexer grows it when written past its end.
    public class Array
    {
        readonly List<object> items = new List<object>();

        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }
    }
}
