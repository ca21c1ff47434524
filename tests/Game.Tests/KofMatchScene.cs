using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// A plain career match as its stage board starts one: two 4-4-2 lineups of the club's cards in GM's club data,
// the tables the match and its end read (written as MatchScene writes the PRIVORA ones), then the start's
// CoreGame scene (scene 5) runs through GameStart and the walk-out ceremony to the kick-off.
public sealed class KofMatchScene : IDisposable
{
    readonly string oldResources = EngineHost.ResourcesPath;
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
        WriteTables(halfSeconds);
        EngineHost.ResourcesPath = MatchScene.Root;
        CCTableReader.ReleaseAllCache();
        GM.current.readConfig();

        var club = new PlayerClubData { name = "club", badgeId = 1, items = new Item[0], totalCards = new TotalCards[0] };
        club.guideStates = new[] { new GuideState { id = 1, state = 1 }, new GuideState { id = 88, state = newClub ? 0 : 1 }, new GuideState { id = 122, state = newClub ? 0 : 1 } };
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
                var c = new Card { id = 100 * (t + 1) + i, footballerPosition1 = (CardPostion)MatchScene.Slots[i, 2], height = 180, star = 1, steps = 1, stepsArmorTypeId = 1 };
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
        // A career match: the stage board hands the stage to play on to the match.
        CoreGameManager.currentMatchType = newClub ? MatchType.Guide : MatchType.Carrer;
        GM.current.setDelivery(new CareerMatchInputWrapper { careerSmallId = 1 });

        // What the login and the Loading scene before the match left: the guide's task list, the tables cached.
        GM.current.noviceServer = new NoviceServer[0];
        GM.current.loadingTxt = true;
        if (ownUser) CMM.current.user = new CMUserData();
        if (ownConfig) CMM.current.gameConfig = new KOFGameConfig();
        // The player chose auto play (the match's AutoPlay button keeps the choice per account).
        new MatchDiskData { flagOfAutoPlay = 1 }.saveResponse(CMM.current.gameConfig.channelId + "_" + CMM.current.user.areaId + "_" + CMM.current.user.accountId);

        // The start's CoreGame scene, with the walk-out ceremony before the kick-off.
        EngineHost.LoadScene(5);
        MatchScene.RunToKickOff(null, () => Manager.matchState == MatchState.KickStart, () => Manager.matchState);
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
        EngineHost.ResourcesPath = oldResources;
        CCTableReader.ReleaseAllCache();
        Time.timeScale = 1f;
        Directory.Delete(MatchScene.Root, true);
    }

    static void WriteTables(float half)
    {
        Table("../Config/ConfigData", "id firstHalfMatchRealTime secondHalfMatchRealTime viewportLimitMin viewportLimitMax", "0 " + half + " " + half + " -1 2");
        Table("BallerFactorData", "id forwardVelecityRange", "1 4,8");
        Table("Formation", "id formationProperty", "1 0", "9999 9999");
        var slots = new List<string>();
        for (int i = 0; i < 11; i++) slots.Add((i + 1) + " " + MatchScene.Slots[i, 0] + " " + MatchScene.Slots[i, 1] + " " + MatchScene.Slots[i, 2] + " 0");
        Table("Formation/1", "id x y cardPosition recommendCardIds", slots.ToArray());
        string cut = "pos GK LB CB RB CDM CM LM RM CAM LW ST RW";
        for (int i = 1; i <= 12; i++) cut += "\np" + i + " 1 1 1 1 1 1 1 1 1 1 1 1";
        MatchScene.Write("../Data/Tables/Positioncut", cut);
        var pos = new List<string>();
        for (int i = 0; i < 23; i++) pos.Add((i + 1) + " " + (i - 11) + " -1 " + (i - 11) + " 1");
        Table("AppearanceCeremonyPos", "id posX posZ posXEnd posZEnd", pos.ToArray());
        Table("CardSkill", "id skillType", "0 0", "1 0");
        // The assistant's remark on the end board, per result group (1 loss .. 4 big win, 5..9 the speed match's).
        var remarks = new List<string>();
        for (int g = 1; g <= 9; g++) remarks.Add(g + " " + g + " r" + g);
        Table("GameOverRemindList", "id gameResult memo", remarks.ToArray());
        // What the career match's result board reads: the clubs' badge, the stage, the stars of the cards, the levels.
        Table("ClubTeamLogo", "id resType resId name", "1 0 0 logo");
        Table("CareerSmall", "id name badgeId", "1 stage1 1");
        Table("LoadingMemo", "id memo", "1 tip");
        // The guide's steps at the first match's end (119..123) and the assistant's faces.
        Table("GuideState", "id name context actionId actionTime waitTime faceId", Enumerable.Range(119, 5).Select(g => g + " baby step" + g + " 0 0 0 1").ToArray());
        Table("BabyFace", "id face1", "1 0", "10 0");
        // A match that a board starts: the coach's points, the jerseys (1 clashes with itself; 2 is its backup).
        Table("Coach", "id points", "1 10");
        Table("CardJersey", "id colorType backupId", "1 1 2", "2 2 2");
        Table("CareerSpeech", "id haveSpeech", "1 0");
        var stars = new List<string>();
        for (int a = 1; a <= 7; a++) stars.Add(a + " " + a + " 1 10");
        Table("CardStarEvolution", "id FIFAAbilityLevel starLevel soulStoneCount", stars.ToArray());
        Table("Buff", "id skillId");
        Table("Tactics", "id cardPositionId1 property1 value1 cardPositionId2 property2 value2", "2 11, 1 0 11, 1 0", "52 3, 1 0 3, 1 0");
        Table("CardMatchProperty", "id name", "1 speed");
        Table("CardAttributeFactor", "id energy", "1 0");
        Table("CardFIFAAbility", "id level6", "1 999");
        // Tables read whole that these cards find nothing in.
        foreach (string empty in new[] { "CardStepsAttribute", "CardStar", "FormationProperty" }) Table(empty, "id");
        // The armour of the cards' steps: armour 1 in its six places, above every card's level.
        Table("CardStepsArmor", "id typeId steps position1 position2 position3 position4 position5 position6", "1 1 1 1 1 1 1 1 1");
        Table("Armor", "id limitLevel", "1 999");
        // The rows a card reads when it has no jersey, fashion, guild, formation or lot bonus (9999: none).
        foreach (string none in new[] { "AssistantJersey", "AssistantJerseyFashion" }) Table(none, "id property", "9999 9999");
        foreach (string none in new[] { "AssistantJerseyProperty", "AssistantJerseyPropertyFashion", "DrawLotsProperty" }) Table(none, "id", "9999");
        var cardRows = new List<string>();
        for (int t = 1; t <= 2; t++) for (int i = 0; i < 11; i++) cardRows.Add((100 * t + i) + " 180");
        Table("Card", "id height", cardRows.ToArray());
        string[] areas = { "1 -20 -52 20 -30", "2 -34 -45 0 10", "3 -20 -45 20 10", "4 0 -45 34 10", "6 -20 -30 20 30", "7 -34 -30 0 30", "8 0 -30 34 30", "11 -25 -10 25 52" };
        var scopes = new List<string>();
        for (int i = 0; i < areas.Length; i++)
        {
            string[] v = areas[i].Split(' ');
            scopes.Add(string.Join(" ", (i + 1).ToString(), "0", v[0], v[1], v[2], v[1], v[2], v[1], v[4], v[3], v[4]));
        }
        Table("DefenseScope", "id aiId cardPosition X1 Y1 X2 Y2 X3 Y3 X4 Y4", scopes.ToArray());
        Table("AttackScope", "id aiId cardPosition X1 Y1 X2 Y2 X3 Y3 X4 Y4", scopes.ToArray());
    }

    // MatchScene's writer, pointed from its PRIVORAData folder at the plain Data/Tables.
    static void Table(string path, string columns, params string[] rows)
    {
        MatchScene.Table("../Data/Tables/" + path, columns, rows);
    }
}
