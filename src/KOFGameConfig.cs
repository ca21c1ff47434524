using System;

/// <summary>
/// Launcher settings from CMData/CMConfig/KOFGameConfig: row 0 is the default channel, row 1
/// WeChat.
/// serverHost is the CDN host, and each channel type names the folder of that mode's lists.
/// </summary>
[Serializable]
public class KOFGameConfig : CMTableEnity {
    [CMTableCol] public string serverHost;
    [CMTableCol] public string channelType;
    [CMTableCol] public string kofChannelType;
    [CMTableCol] public string privoraChannelType;
    [CMTableCol] public string channelId;
    [CMTableCol] public string checkPoint;
}
