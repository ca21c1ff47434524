/*
 * One red pack in a club's record list. PRIVORARedPacketRecordItem shows it and passes it,
 * together with the open records for its redPackId, to the detail board's record overload.
 */
using System;


public class PRIVORARedPackRecord : PRIVORAAsyncNetEntity { 

    [PRIVORAAsyncResponse]
    public int redPackId = -99;

    [PRIVORAAsyncResponse]
    public string sendClubName;

    [PRIVORAAsyncResponse]
    public string content;

    [PRIVORAAsyncResponse]
    public int type = -99;

    [PRIVORAAsyncResponse]
    public DateTime createTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public int totalDiamond = -99;

    [PRIVORAAsyncResponse]
    public int packetNumber = -99;
}
