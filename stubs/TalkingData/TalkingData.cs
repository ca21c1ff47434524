// Stand-in for the TalkingData analytics SDKs (TalkingDataAdTracking, TalkingDataGA, TDGAVirtualCurrency): no analytics service here, so every report is dropped.

/// <summary>Ad tracking: start-up and account registration reports.</summary>
public static class TalkingDataAdTracking
{
    public static void MyInit()
    {
    }

    public static void OnRegister(string accountId)
    {
    }
}

/// <summary>Game analytics: the session start report.</summary>
public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
    }
}

/// <summary>Game analytics: payment reports.</summary>
public static class TDGAVirtualCurrency
{
    public static void OnChargeSuccess(string orderId)
    {
    }
}
