/// <summary>
/// Status code table (KOFStatusCode.txt / PRIVORAStatusCode.txt, or the CMData/CMConfig copies):
/// id is the code and message the text shown for it. The constants are the codes the error boards
/// handle by name; their values are those the twin boards handle by number.
/// </summary>
public class KOFStatusCode : CMTableEnity {
    public const int ERR_TIMEOUT = 300;
    public const int ERR_REVERIED = 475;
    public const int ERR_SEENDMSG = 476;
    public const int SERVER_UPDATE = 410;
    public const int ERR_NOSERVER = 478;
    public const int WEB_SERVER_INTERNAL_ERROR = 500;
    public const int ERR_MUTILATION = 603;
    public const int REMOP_TOKEN = 604;
    public const int NotDisplay = 1003;
    public const int SystemTimeError = 3021;
    public const int MagicalTreasureNotStrength = 3133;
    public const int MagicalTreasureHuntNoGold = 3336;
    public const int MagicalTreasureNoShowOp = 3338;
    public const int MagicalTreasureHuntNoOpportunity = 3340;
    public const int MagicalPyramidNotMoney = 3478;

    [CMTableCol] public string message;

    public static string messageByCode(int code) {
        return messageByCode(CMM.current.statusCodes, code);
    }

    public static string privoraMessageByCode(int code) {
        return messageByCode(CMM.current.privoraStatusCodes, code);
    }

    /// <summary>
    /// A code missing from the table, or a table not loaded yet, shows the number itself.
    /// </summary>
    static string messageByCode(KOFStatusCode[] codes, int code) {
        if (codes != null) {
            for (int i = 0; i < codes.Length; i++) {
                if (codes[i].id == code) {
                    return codes[i].message;
                }
            }
        }
        return code.ToString();
    }
}
