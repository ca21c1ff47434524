/// <summary>
/// Describes one red pack as the server returns it: state values, the sender club's name, id, rank,
/// badge and border ids, and its text, type, creation time, total diamonds and packet count.
/// PRIVORARedPacketRecordDetailBoard shows the name, text, date, total and packetNumber.
/// </summary>
public class PRIVORARedPack : PRIVORAAsyncNetEntity {
    [PRIVORAAsyncResponse]
    public int state = -99;

    [PRIVORAAsyncResponse]
    public int clubState = -99;

    [PRIVORAAsyncResponse]
    public int worldRank;

    [PRIVORAAsyncResponse]
    public int badgeId = -99;

    [PRIVORAAsyncResponse]
    public int borderId = -99;

    [PRIVORAAsyncResponse]
    public int sendClubId = -99;

    [PRIVORAAsyncResponse]
    public string sendClubName;

    [PRIVORAAsyncResponse]
    public string content;

    [PRIVORAAsyncResponse]
    public int type = -99;

    [PRIVORAAsyncResponse]
    public int vipLevel = -99;

    [PRIVORAAsyncResponse]
    public int societyPrivilegeId = -99;

    [PRIVORAAsyncResponse]
    public System.DateTime createTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public int totalDiamond = -99;

    [PRIVORAAsyncResponse]
    public int packetNumber = -99;
}
