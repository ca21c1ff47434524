/*
 * Defines chat messages plus two plain records for society applications and society match results.
 * A ChatData masks sensitive words in its text on assignment, turns its time string into seconds
 * for sorting, and resolves its channel from the club's union name to pick a ChatConfig row. The
 * get methods wrap the message, sender name, channel name and clock time in color tags taken from
 * that row.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
[IFix.Patch]
public class SocietyApplyMsg
{
    public int societyId;
    public int societyTop;
    public string societyName;
    public string societyText;
    public int supportClubId;
    public int isApproval;
}
[IFix.Patch]
public class SocietyMatchMsg
{
    public int societyScore;
    public int societyScoreVs;
    public string societyName;
    public string societyNameVs;
    public int supportClubId;
    public int supportClubIdVs;
}
[IFix.Patch]
public class ChatData : CCEnity
{
    [CCIgnore]
    public bool isLoginGetHistory;
    public  ChatData()
    {
        // The token is the local creation time in file-time ticks, so two messages built within
        // one clock tick share it.
        token = DateTime.Now.ToFileTime().ToString();
    }
    private static string[] sensitiveWords_;
    static string[] getSensitiveWords()
    {
        if (sensitiveWords_ == null)
        {
            sensitiveWords_ = CCTableReader.loadStrings("Data/Tables/SensitiveWord");
        }
        return sensitiveWords_;
    }
    string message_;
    [CCAsyncResponse]
    public string message { set {
            message_ = filter(value);
        }
        get {
            return message_;
        }
    }
    private string filter(string str)
    {
        var chatStr = str;
        string[] tmpds = getSensitiveWords();
        for (int i = 0; i < tmpds.Length; i++)
        {
            var item = tmpds[i];
            // Each sensitive word becomes as many asterisks as it has characters, so a
            // three-letter word becomes ***; words apply in table order to the already-masked
            // text.
            chatStr =chatStr.Replace(item, new string(item.Select(a => '*').ToArray()));
        }
        return chatStr;
    }
    [CCAsyncResponse]
    public string token { get; private set; }
    [CCAsyncResponse]
    public string userNickName;
    [CCAsyncResponse]
    public int userId;
    [CCAsyncResponse]
    public ChatChannel channel;
    [CCAsyncResponse]
    public string channelId;
    [CCAsyncResponse]
    public string localPath;
    [CCAsyncResponse]
    public string url;
    [CCAsyncResponse]
    public string expand;
    [CCAsyncResponse]
    public string ctime;
    [CCAsyncResponse]
    public int duration;

    /// <summary>
    /// Returns whole seconds since 1900-01-01 00:00, so "1900-1-2 00:00:00" gives 86400, or -1 when
    /// ctime is empty; text that cannot be parsed throws FormatException.
    /// </summary>
    public long getCTime()
    {
        if (string.IsNullOrEmpty(ctime))
        {
            return -1;
        }
        System.DateTime dtFrom = System.Convert.ToDateTime("1900-1-1 00:00:00");
        long transTime = (long)System.Convert.ToDateTime(ctime).Subtract(dtFrom).TotalSeconds;
        return transTime;
    }
    /// <summary>
    /// Only tells an empty ctime (-1) from a set one (99999); no real difference is worked out.
    /// </summary>
    public long getDeltaTime()
    {
        if (string.IsNullOrEmpty(ctime))
        {
            return -1;
        }
        return 99999;
    }
    [CCIgnore]
    public ChatConfig config
    {
        get {
            // NewsFlash keeps its channel; other messages take the channel whose enum name equals
            // the union name for channelId and keep the current one if none matches, so channelId
            // must not be null here.
            if (ChatChannel.NewsFlash == channel)
            {
                channel = ChatChannel.NewsFlash;
            }
            else
            {
                string channelName = GM.current.playerClub.getUnionName(channelId.ToString());
                if (channelName.Equals(ChatChannel.System.ToString()))
                {
                    channel = ChatChannel.System;
                }
                else if (channelName.Equals(ChatChannel.Wolrd.ToString()))
                {
                    channel = ChatChannel.Wolrd;
                }
                else if (channelName.Equals(ChatChannel.SystemHorse.ToString()))
                {
                    channel = ChatChannel.SystemHorse;
                }
                else if (channelName.Equals(ChatChannel.Union.ToString()))
                {
                    channel = ChatChannel.Union;
                }
                else if (channelName.Equals(ChatChannel.BigHorn.ToString()))
                {
                    channel = ChatChannel.BigHorn;
                }
                else if (channelName.Equals(ChatChannel.Private.ToString()))
                {
                    channel = ChatChannel.Private;
                }
                else if (channelName.Equals(ChatChannel.LeagueMatch.ToString()))
                {
                    channel = ChatChannel.LeagueMatch;
                }
            }
            // The cached config is reloaded only when missing or when its id differs from the
            // channel.
            if (config_ == null || config_.id != (int)channel)
            {
                config_ = ChatConfig.getConfig((int)channel);
            }
            return config_;
        }
    }
    ChatConfig config_;

    public void setChannel(ChatChannel chatChannel)
    {
        channel = chatChannel;
    }
    public string getChatText()
    {
        string chatStr = message;
        // Turns any "<color*" in the masked text back into "<color=".
        chatStr=chatStr.Replace("<color*", "<color=");
        if (!string.IsNullOrEmpty(url))
        {
            // For messages with a url, text from the last full-width comma on is dropped, so
            // "hello，link" shows as "hello".
            int startInde = chatStr.LastIndexOf("，");
            if (startInde != -1)
            {
                chatStr = chatStr.Substring(0, startInde);
            }
        }
        //替换表情符号
        chatStr = new Regex(@"#(?<num>\d+)", RegexOptions.Compiled).Replace(chatStr, m =>
         {
             int emojiIndex;
             // A tag like #12 becomes <sprite=Emoji/12/> only for 1 to emojiCount; #0, numbers too
             // large to parse or above the count stay as typed.
             return !int.TryParse(m.Groups["num"].Value, out emojiIndex) || emojiIndex <= 0 || emojiIndex > GM.current.configData.emojiCount ? m.Value : string.Format("<sprite=Emoji/{0}/>", emojiIndex);
         });

        // These checks read channel before config is touched, so the remapping in the config
        // getter may not yet have run for this message.
        if (ChatChannel.NewsFlash == channel)
        {
            return string.Format("<color={0}>{1}</color>", config.textColor, chatStr);
        }
        else if (channel == ChatChannel.LeagueMatch || channel == ChatChannel.BigHorn)
        {
            return string.Format("{0}", chatStr);
        }
        else if (GM.current.playerClub.getUnionName(channelId.ToString()).Equals(ChatChannel.SystemHorse.ToString()))
        {
            return string.Format("{0}", chatStr);
        }
        return string.Format("<color={0}>{1}</color>", config.textColor, chatStr);
    }
    public string getClubName()
    {
        return string.Format("<color={0}>{1}</color>", config.userNickNameColor, userNickName);
    }
    public string getChannelText()
    {
        return string.Format("<color={0}>{1}</color>", config.channelColor, config.channelName);
    }
    /// <summary>
    /// Shows the current local time, not ctime.
    /// </summary>
    public string getCCTime()
    {
        return string.Format("<color={0}>{1}</color>", config.timeColor, DateTime.Now.ToString("HH:mm:ss"));
    }
}
