/*
 * Describes one side of a one-on-one pairing: club id, name, badge, border and mirror club ids,
 * with ints defaulting to -99.
 */
using IFix;

public class PRIVORAOneOnOnePlayerInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int clubId = -99;
    [PRIVORAAsyncResponse]
    public string clubName = string.Empty;
    [PRIVORAAsyncResponse]
    public int badgeId = -99;
    [PRIVORAAsyncResponse]
    public int borderId = -99;
    [PRIVORAAsyncResponse]
    public int mirrorClubId = -99;
}
