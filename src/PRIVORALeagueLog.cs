/// <summary>
/// League data holders: club standing rows, attack news, shot rankings, per-player scores and a
/// match result with both sides' formations and cards. The classes that derive from
/// PRIVORAAsyncNetEntity mark their fields with PRIVORAAsyncResponse so a response can fill them.
/// PRIVORALeagueResultCard marks its fields but has no base class, and PRIVORALeaguePlayerLog and
/// PRIVORALeagueResultLog use plain fields with neither.
/// </summary>
public class PRIVORALeagueLog : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse] public int id;
    [PRIVORAAsyncResponse] public int nRobotId;
    [PRIVORAAsyncResponse] public int isRobot;
    [PRIVORAAsyncResponse] public string clubName;
    [PRIVORAAsyncResponse] public int variation;
    [PRIVORAAsyncResponse] public int rank;
    [PRIVORAAsyncResponse] public int race;
    [PRIVORAAsyncResponse] public int win;
    [PRIVORAAsyncResponse] public int lose;
    [PRIVORAAsyncResponse] public int draw;
    [PRIVORAAsyncResponse] public int loseBall;
    [PRIVORAAsyncResponse] public int getBall;
    [PRIVORAAsyncResponse] public int ball;
    [PRIVORAAsyncResponse] public int score;
    [PRIVORAAsyncResponse] public int borderId;
    [PRIVORAAsyncResponse] public int badgeId;
    [PRIVORAAsyncResponse] public int areaId;
}

public class PRIVORALeagueAttackNews : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse] public string ncpName;
    [PRIVORAAsyncResponse] public int ncpGoal;
    [PRIVORAAsyncResponse] public int ourGoal;
}

public class PRIVORALeagueShotLog : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse] public int rank;
    [PRIVORAAsyncResponse] public string club;
    [PRIVORAAsyncResponse] public int ball;
    [PRIVORAAsyncResponse] public int clubId;
    [PRIVORAAsyncResponse] public int playerId;
}

public class PRIVORALeaguePlayerLog 
{
    public int id;
    public int scores;
}

/// <summary>
/// One card line in a match result: name, level, score and position.
/// </summary>
public class PRIVORALeagueResultCard
{
    [PRIVORAAsyncResponse] public string name;
    [PRIVORAAsyncResponse] public int level;
    [PRIVORAAsyncResponse] public int scores;
    [PRIVORAAsyncResponse] public PRIVORACardPostionMini position;
}

/// <summary>
/// Each A field pairs with a B field, one for each side of the match, and the card arrays hold each
/// side's PRIVORALeagueResultCard entries.
/// </summary>
public class PRIVORALeagueResultLog 
{
    public string returnValuesA;
    public string returnValuesB;
    public string scoreTimesA;
    public string scoreTimesB;

    public string formationA;
    public string formationB;
    public PRIVORALeagueResultCard[] leagueResultCardA;
    public PRIVORALeagueResultCard[] leagueResultCardB;
}
