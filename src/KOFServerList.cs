/// <summary>
/// KOF server list entry; same columns as PRIVORAServerList under its own type.
/// </summary>
public class KOFServerList : PRIVORAServerList {
}
