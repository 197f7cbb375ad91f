// Stand-in for the maker's SDK (ads, billing, analytics, remote config, app calls). No service is
// reached: each call prints what it would do, on standard output, and answers the plain way.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TJSDK
{
    public static readonly TJSDK Instance = new TJSDK();

    public void ShowToast(string text)
    {
        Console.WriteLine("toast: " + text);
    }

    public void AnalyzeEvent(string name)
    {
        Console.WriteLine("analytics: " + name);
    }
}

/// <summary>Analytics: one line a call.</summary>
public static class TJGA
{
    public static void T06(string button) { Console.WriteLine("analytics: T06 " + button); }
    public static void T07(string picture) { Console.WriteLine("analytics: T07 " + picture); }
    public static void T0C(int kind, string picture, string from) { Console.WriteLine("analytics: T0C " + kind + " " + picture + " " + from); }
    public static void T0F(int unlocked, int finished) { Console.WriteLine("analytics: T0F " + unlocked + " " + finished); }
    public static void T0R() { Console.WriteLine("analytics: T0R"); }
    public static void Event(string name) { Console.WriteLine("analytics: event " + name); }
}

/// <summary>Ads: a rewarded ad plays and grants its reward, unless a test has asked for the next
/// one to find no ad.</summary>
public static class TJAds
{
    static bool noAdNext;

    public class Param
    {
        public Dictionary<VELMENEX.DevKit.EventType, Action> cbi = new Dictionary<VELMENEX.DevKit.EventType, Action>();
        public bool extraAd;
    }

    /// <summary>For tests only: the next rewarded ad reports 没有广告.</summary>
    public static void NoAdNextForTest()
    {
        noAdNext = true;
    }

    public static void ShowReward(Param p)
    {
        VELMENEX.DevKit.EventType answer = noAdNext ? VELMENEX.DevKit.EventType.没有广告 : VELMENEX.DevKit.EventType.发放奖励;
        noAdNext = false;
        Console.WriteLine("ads: rewarded ad, " + answer);
        Action callback;
        if (p.cbi.TryGetValue(answer, out callback))
            callback();
    }

    public static void ShowNormal(Param p)
    {
        Console.WriteLine("ads: interstitial shown");
    }

    public static void RemoveBanner(Param p)
    {
        Console.WriteLine("ads: banner removed");
    }
}

/// <summary>Remote config: ads are on, and the data is there at once.</summary>
public static class TJCfg
{
    public static bool adOpen = true;

    public static void WaitForData(Action callback)
    {
        callback();
    }
}

public static class TJCfgHelp
{
    public static bool TJCfgCanShowAD()
    {
        return true;
    }
}

/// <summary>Billing: unpaid. Restoring finds nothing and a purchase ends with nothing bought;
/// only a test's own call makes it answer paid.</summary>
public static class TJIap
{
    static bool paid;

    public class Param
    {
        public Dictionary<TJ.DevKit.EventType, Action<List<TJ.IAP.Param>>> cbi = new Dictionary<TJ.DevKit.EventType, Action<List<TJ.IAP.Param>>>();
        public string productName;
    }

    /// <summary>For tests only: purchases succeed from now on (or fail again).</summary>
    public static void AnswerPaidForTest(bool answerPaid)
    {
        paid = answerPaid;
    }

    /// <summary>Ends with the purchases not yet consumed.</summary>
    public static void QueryAll(Param p)
    {
        Console.WriteLine("billing: restore, " + TJ.IAP.Api.owned.Count + " found");
        End(p, new List<TJ.IAP.Param>(TJ.IAP.Api.owned));
    }

    public static void Buy(Param p)
    {
        List<TJ.IAP.Param> bought = new List<TJ.IAP.Param>();
        if (paid)
        {
            TJ.IAP.Param item = new TJ.IAP.Param();
            item.product = new TJ.IAP.Product();
            item.product.name = p.productName;
            TJ.IAP.Api.owned.Add(item);
            bought.Add(item);
        }
        Console.WriteLine("billing: buy " + p.productName + ", " + (paid ? "paid" : "unpaid"));
        End(p, bought);
    }

    static void End(Param p, List<TJ.IAP.Param> list)
    {
        Action<List<TJ.IAP.Param>> callback;
        if (p.cbi.TryGetValue(TJ.DevKit.EventType.结束, out callback))
            callback(list);
    }
}

public static class TJApp
{
    public static void Quit()
    {
        Console.WriteLine("app: quit");
        Application.Quit();
    }
}

namespace TJ.IAP
{
    public class Param
    {
        public Product product;
    }

    public class Product
    {
        public string name;
    }

    public static class Api
    {
        internal static readonly List<Param> owned = new List<Param>();

        public static void Consume(Param param)
        {
            owned.Remove(param);
            Console.WriteLine("billing: consumed " + param.product.name);
        }
    }
}

namespace TJ.APP
{
    public static class Api
    {
        public static void UserAgreement()
        {
            Console.WriteLine("app: user agreement page opened");
        }

        public static void PrivacyPolicy()
        {
            Console.WriteLine("app: privacy policy page opened");
        }

        public static void Review()
        {
            Console.WriteLine("app: review page opened");
        }
    }
}

namespace TJ.DevKit
{
    public enum EventType
    {
        结束
    }
}

namespace VELMENEX.DevKit
{
    public enum EventType
    {
        发放奖励,
        没有广告
    }
}
