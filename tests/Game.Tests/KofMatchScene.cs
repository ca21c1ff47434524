using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// A plain career match as its stage board starts one: two 4-4-2 lineups of the club's cards in GM's club data
// (cards 1..11, and 22 with 12..21, of the shipped Card table; formation 1, tactics 2/52), the shipped tables,
// then the start's CoreGame scene (scene 5) runs through GameStart and the walk-out ceremony to the kick-off.
public sealed class KofMatchScene : IDisposable
{
    readonly PlayerClubData oldClub = GM.current.playerClub;
    readonly ConfigData oldConfig = GM.current.configData;
    readonly bool oldAppearence = GM.current.showAppearence;
    readonly MatchType oldMatchType = CoreGameManager.currentMatchType;
    readonly bool ownUser = CMM.current.user == null, ownConfig = CMM.current.gameConfig == null;

    public CoreGameManager Manager { get { return CoreGameManager.current; } }

    // A new club's (newClub) is its first match, the guide's, which it plays before closing the guide's steps 88 and 122.
    public KofMatchScene(float halfSeconds, bool newClub = false)
    {
        MatchScene.StartClock();
        CCTableReader.ReleaseAllCache();
        GM.current.readConfig();
        GM.current.configData.firstHalfMatchRealTime = GM.current.configData.secondHalfMatchRealTime = halfSeconds;

        var club = new PlayerClubData { name = "club", badgeId = 1, items = new Item[0], totalCards = new TotalCards[0], sevenDayReward = new int[0] };
        // A returning club has closed every guide; a new one only the first, before its first match.
        club.guideStates = newClub ? new[] { new GuideState { id = 1, state = 1 }, new GuideState { id = 88, state = 0 }, new GuideState { id = 122, state = 0 } }
            : CCEntityFactory.createBySource<GuideState>().Select(g => new GuideState { id = g.id, state = 1 }).ToArray();
        var cards = new List<Card>();
        var teams = new TeamData[2];
        for (int t = 0; t < 2; t++)
        {
            teams[t] = new TeamData { name = "T" + t, points = 10, badgeId = 1, lineup = new Lineup() };
            teams[t].lineup.formationId = 1;
            teams[t].lineup.tacticsAttackId = 2;
            teams[t].lineup.tacticsDefendId = 52;
            var ids = new int[11];
            for (int i = 0; i < 11; i++)
            {
                var c = new Card { id = t == 0 ? i + 1 : (i == 0 ? 22 : 11 + i), footballerPosition1 = (CardPostion)MatchScene.Slots[i, 2], height = 180, star = 1, steps = 1, stepsArmorTypeId = 1 };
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
        club.lineup = teams[0].lineup;
        GM.current.playerClub = club;
        // A career match: the stage board hands the stage to play on to the match.
        CoreGameManager.currentMatchType = newClub ? MatchType.Guide : MatchType.Carrer;
        GM.current.setDelivery(new CareerMatchInputWrapper { careerSmallId = 1 });

        // What the login and the Loading scene before the match left: the guide's task list, the tables cached.
        GM.current.noviceServer = new NoviceServer[0];
        GM.current.loadingTxt = true;
        if (ownUser) CMM.current.user = new CMUserData();
        if (ownConfig) CMM.current.gameConfig = new KOFGameConfig();

        // The start's CoreGame scene, with the walk-out ceremony before the kick-off; a returning club's player chooses
        // auto play with the match's AutoPlay button (which keeps the choice per account).
        EngineHost.LoadScene(5);
        MatchScene.RunToKickOff(() => Manager.matchState == MatchState.KickStart, () => Manager.matchState);
        for (int i = 0; i < 2 && !newClub && Manager.playMode != PlayMode.AutoPlay; i++)
        {
            Input.SimulateClick(Start.Player.Find("Canvas/AutoPlay"));
            TestEngine.RunFrames(1);
        }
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
}
