using System;
using System.Collections.Generic;
using UnityEngine;

// A plain match as a board starts one: two 4-4-2 lineups of the club's cards in GM's club data (cards 1..11, and
// 22 with 12..21, of the shipped Card table; formation 1, tactics 2/52), the shipped tables, then the start's
// CoreGame scene (scene 5), with what its art and scene references give it, runs through GameStart to the kick-off.
public sealed class KofMatchScene : IDisposable
{
    readonly PlayerClubData oldClub = GM.current.playerClub;
    readonly ConfigData oldConfig = GM.current.configData;
    readonly bool oldAppearence = GM.current.showAppearence;
    readonly MatchType oldMatchType = CoreGameManager.currentMatchType;
    readonly bool ownUser = CMM.current.user == null, ownConfig = CMM.current.gameConfig == null;

    public CoreGameManager Manager { get { return CoreGameManager.current; } }

    public KofMatchScene(float halfSeconds)
    {
        MatchScene.StartClock();
        CCTableReader.ReleaseAllCache();
        GM.current.readConfig();
        GM.current.configData.firstHalfMatchRealTime = GM.current.configData.secondHalfMatchRealTime = halfSeconds;
        GM.current.showAppearence = false;

        var club = new PlayerClubData();
        club.guideStates = new[] { new GuideState { id = 1, state = 1 }, new GuideState { id = 88, state = 1 } };
        var cards = new List<Card>();
        var teams = new TeamData[2];
        for (int t = 0; t < 2; t++)
        {
            teams[t] = new TeamData { name = "T" + t, points = 10, lineup = new Lineup() };
            teams[t].lineup.formationId = 1;
            teams[t].lineup.tacticsAttackId = 2;
            teams[t].lineup.tacticsDefendId = 52;
            var ids = new int[11];
            for (int i = 0; i < 11; i++)
            {
                var c = new Card { id = t == 0 ? i + 1 : (i == 0 ? 22 : 11 + i), footballerPosition1 = (CardPostion)MatchScene.Slots[i, 2], height = 180 };
                c.name = "c" + c.id;
                c.godModel = i == 0 ? "GoalKeeper" : "Baller";
                c.energy = c.speed = c.header = c.shootStrength = c.shoot = c.passBall = 80;
                c.dribbling = c.spot = c.compete = c.tackle = c.catchSaves = c.kickOff = 80;
                cards.Add(c);
                ids[i] = c.id;
            }
            teams[t].lineup.cardStartingIds = ids;
        }
        club.cards = cards.ToArray();
        club.teamDataA = teams[0];
        club.teamDataB = teams[1];
        GM.current.playerClub = club;
        CoreGameManager.currentMatchType = MatchType.Challenge;

        if (ownUser) CMM.current.user = new CMUserData();
        if (ownConfig) CMM.current.gameConfig = new KOFGameConfig();
        // The player chose auto play (the match's AutoPlay button keeps the choice per account).
        new MatchDiskData { flagOfAutoPlay = 1 }.saveResponse(CMM.current.gameConfig.channelId + "_" + CMM.current.user.areaId + "_" + CMM.current.user.accountId);

        foreach (string name in new[] { "Baller", "GoalKeeper" })
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Ballers/" + name);
            if (prefab.GetComponent<BallerController>() == null) prefab.AddComponent<BallerController>();
            Serialized(prefab);
            MatchScene.AddBones(prefab.transform);
        }

        // The start's CoreGame scene; what its objects' art and scene references give them is set after.
        EngineHost.LoadScene(5);
        GameObject.Find("Football").GetComponent<FootballController>().kFootball = GameObject.Find("KFootball");
        MatchScene.RunToKickOff("RefereeBaller", () => Manager.matchState == MatchState.KickStart, () => Manager.matchState);
    }

    public void Dispose()
    {
        EngineHost.LoadScene(TestEngine.EmptyScene);
        if (ownUser) CMM.current.user = null;
        if (ownConfig) CMM.current.gameConfig = null;
        GM.current.playerClub = oldClub;
        GM.current.configData = oldConfig;
        GM.current.showAppearence = oldAppearence;
        CoreGameManager.currentMatchType = oldMatchType;
        CCTableReader.ReleaseAllCache();
        Time.timeScale = 1f;
    }

    // As MatchScene.Serialized, for the plain prefab: no blank ballers or teams inside it, and the
    // controller's strings set.
    static void Serialized(GameObject go)
    {
        foreach (Transform c in go.GetComponentsInChildren<Transform>(true))
            if (c != go.transform && c && (c.GetComponent<Baller>() != null || c.GetComponent<Team>() != null))
                UnityEngine.Object.DestroyImmediate(c.gameObject, true);
        foreach (BallerController b in go.GetComponentsInChildren<BallerController>(true)) b.lastTickAI = b.lastlastTickAI = "";
    }
}
