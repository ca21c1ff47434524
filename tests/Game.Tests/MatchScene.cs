using System;
using System.Collections.Generic;
using UnityEngine;

// A PRIVORA match as the lineup board starts one: two 4-4-2 lineups of eleven cards in the club data
// (the shipped cards 1..22; each card's model is the plain baller or keeper prefab), the shipped tables,
// the start's PRIVORACoreGame scene with what its art and scene references give it (bones, the ball's
// effect material, the kick ball), then PRIVORAGameStart runs it through the engine to the kick-off.
public sealed class MatchScene : IDisposable
{
    // slot: field x, field y (0..105, own goal at 0), card position (as the shipped formation 1)
    internal static readonly int[,] Slots = { { 34, 5, 1 }, { 10, 25, 2 }, { 26, 22, 3 }, { 42, 22, 3 }, { 58, 25, 4 }, { 10, 45, 7 },
        { 26, 42, 6 }, { 42, 42, 6 }, { 58, 45, 8 }, { 28, 50, 11 }, { 40, 50, 11 } };

    readonly PRIVORAPlayerClubData oldClub = DFCGM.current.PRIVORAPlayerClub;
    readonly PRIVORAConfigData oldConfig = DFCGM.current.configData;
    readonly bool oldAppearence = DFCGM.current.showAppearence;
    readonly PRIVORAMatchType oldMatchType = PRIVORACoreGameManager.currentMatchType;
    readonly bool ownUser = CMM.current.user == null, ownConfig = CMM.current.gameConfig == null;

    public PRIVORACoreGameManager Manager { get { return PRIVORACoreGameManager.current; } }
    public PRIVORATeam TeamA { get { return Manager.teamA; } }
    public PRIVORATeam TeamB { get { return Manager.teamB; } }

    // Loads a match of this type with halves of the given real seconds and runs it to the kick-off (KickStart).
    public MatchScene(float halfSeconds, PRIVORAMatchType type = PRIVORAMatchType.Qualifying)
    {
        StartClock();
        PRIVORATableReader.ReleaseAllCache();
        DFCGM.current.readConfig();

        var club = new PRIVORAPlayerClubData();
        var cards = new List<PRIVORACard>();
        var teams = new PRIVORATeamData[2];
        for (int t = 0; t < 2; t++)
        {
            teams[t] = new PRIVORATeamData { name = "T" + t, points = 10, lineup = new PRIVORALineup() };
            teams[t].setClubBattle(1);
            teams[t].lineup.formationId = 1;
            teams[t].lineup.tacticsAttackId = 2;
            teams[t].lineup.tacticsDefendId = 52;
            var ids = new int[11];
            for (int i = 0; i < 11; i++)
            {
                var c = new PRIVORACard { id = 11 * t + i + 1, footballerPosition1 = (PRIVORACardPostion)Slots[i, 2], height = 180, coreGameItems = new PRIVORALineupItem[0] };
                c.name = "c" + c.id;
                c.godModel = "0";   // the standard model: the plain baller or keeper prefab
                c.skillId1 = 1;
                c.energy = c.speed = c.header = c.shootStrength = c.shoot = c.passBall = 80;
                c.dribbling = c.spot = c.compete = c.tackle = c.catchSaves = c.kickOff = 80;
                c.setTeam(teams[t]);
                cards.Add(c);
                ids[i] = c.id;
            }
            teams[t].lineup.cardStartingIds = ids;
        }
        club.cards = cards.ToArray();
        club.lineup = teams[0].lineup;
        club.teamDataA = teams[0];
        club.teamDataB = teams[1];
        club.matchType = PRIVORAGameMatchType.Qualify;
        club.firstHalfMatchRealTime = halfSeconds;
        club.secondHalfMatchRealTime = halfSeconds;
        // The room's round, as its match info and the lineup board's start leave it: it ends in three minutes (a room
        // match's score board counts it down and ends the match there).
        club.serverCurrentTime = club.qualifyCoutdown = DateTime.Now;
        club.roundEndTime = club.serverCurrentTime.AddMinutes(3);
        DFCGM.current.PRIVORAPlayerClub = club;
        PRIVORACoreGameManager.currentMatchType = type;

        // Signed in, as the boards leave it before a match.
        if (ownUser) CMM.current.user = new CMUserData();
        if (ownConfig) CMM.current.gameConfig = new KOFGameConfig();

        // The start's PRIVORACoreGame scene, with what its objects' art and scene references give them.
        EngineHost.LoadScene(9);
        RunToKickOff(() => Manager.matchState == PRIVORAMatchState.KickStart, () => Manager.matchState);
    }

    // A match comes after the login and lineup screens, never at the engine's first second: it starts at the next
    // whole thousand seconds of the clock, with the same random seed, so it plays the same whichever tests ran before.
    internal static void StartClock()
    {
        TestEngine.RunFrames(0);
        float start = Mathf.Ceil((Time.time + 1f) / 1000f) * 1000f;
        while (Time.time < start) EngineHost.RunFrame();
        UnityEngine.Random.InitState(11);
    }

    // Runs the scene to the kick-off; the exceptions logged on the way are reported where it is not reached.
    internal static void RunToKickOff(Func<bool> kickStart, Func<object> state)
    {
        var errors = new List<string>();
        Application.LogCallback log = (text, stack, type) => { string e = text + " " + stack.Split('\n')[0]; if (type == LogType.Exception && !errors.Contains(e)) errors.Add(e); };
        Application.logMessageReceived += log;
        bool kickedOff = TestEngine.RunUntil(kickStart, 1200);
        Application.logMessageReceived -= log;
        if (!kickedOff) throw new InvalidOperationException("no kick-off: " + state() + "\n" + string.Join("\n", errors));
    }

    public void Dispose()
    {
        EngineHost.LoadScene(TestEngine.EmptyScene);
        if (ownUser) CMM.current.user = null;
        if (ownConfig) CMM.current.gameConfig = null;
        DFCGM.current.PRIVORAPlayerClub = oldClub;
        DFCGM.current.configData = oldConfig;
        DFCGM.current.showAppearence = oldAppearence;
        PRIVORACoreGameManager.currentMatchType = oldMatchType;
        PRIVORATableReader.ReleaseAllCache();
        Time.timeScale = 1f;
    }
}
