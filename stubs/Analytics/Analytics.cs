// Stand-in for the analytics service behind the game's wrappers (SolmerenCookAnalytics, GameAnalyticsInit, RuntimeFacebook, RuntimeTenjin): each event prints one line.
using System;

public class SolmerenCookAnalytics
{
    public static SolmerenCookAnalytics Instance { get; } = new SolmerenCookAnalytics();

    public void SendPlayClick() { Send("PlayClick"); }

    public void SendPopUp(string popUp) { Send("PopUp", popUp); }

    public void SendPlayLevel(int level) { Send("PlayLevel", level); }

    public void SendUpgradeIngr(string ingredId, int priceCoin) { Send("UpgradeIngr", ingredId, priceCoin); }

    internal static void Send(string evt, params object[] args)
    {
        Console.WriteLine(("[analytics] " + evt + " " + string.Join(" ", args)).TrimEnd());
    }
}

public static class GameAnalyticsInit
{
    public static void UpgradeUnlock(string kind, string id, int level) { SolmerenCookAnalytics.Send("UpgradeUnlock", kind, id, level); }
}

public static class RuntimeFacebook
{
    public static void OnLevelStart() { SolmerenCookAnalytics.Send("FacebookLevelStart"); }
}

public static class RuntimeTenjin
{
    public static void OnLevelStart(int level) { SolmerenCookAnalytics.Send("TenjinLevelStart", level); }
}
