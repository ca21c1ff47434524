using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

// A PRIVORA match as the lineup board starts one: two 4-4-2 lineups of eleven cards in the club data
// (each card's model is the plain baller or keeper prefab), the tables the start reads (the plainest
// rows, DES-encrypted with the key the readers hold), the start's PRIVORACoreGame scene with what its
// art and scene references give it (bones, the ball's effect material, the kick ball), then
// PRIVORAGameStart runs it through the engine to the kick-off.
public sealed class MatchScene : IDisposable
{
    internal static readonly string Root = Path.Combine(Path.GetTempPath(), "tmatch-res-" + Environment.ProcessId);
    // slot: field x, field y (0..105, own goal at 0), card position
    internal static readonly int[,] Slots = { { 34, 5, 1 }, { 10, 25, 2 }, { 26, 22, 3 }, { 42, 22, 3 }, { 58, 25, 4 }, { 10, 45, 7 },
        { 26, 42, 6 }, { 42, 42, 6 }, { 58, 45, 8 }, { 28, 50, 11 }, { 40, 50, 11 } };

    readonly string oldResources = EngineHost.ResourcesPath;
    readonly PRIVORAPlayerClubData oldClub = DFCGM.current.PRIVORAPlayerClub;
    readonly PRIVORAConfigData oldConfig = DFCGM.current.configData;
    readonly bool oldAppearence = DFCGM.current.showAppearence;
    readonly PRIVORAMatchType oldMatchType = PRIVORACoreGameManager.currentMatchType;
    readonly bool ownUser = CMM.current.user == null, ownConfig = CMM.current.gameConfig == null;

    public PRIVORACoreGameManager Manager { get { return PRIVORACoreGameManager.current; } }
    public PRIVORATeam TeamA { get { return Manager.teamA; } }
    public PRIVORATeam TeamB { get { return Manager.teamB; } }

    // Loads the match with halves of the given real seconds and runs it to the kick-off (KickStart).
    public MatchScene(float halfSeconds)
    {
        StartClock();
        WriteTables();
        EngineHost.ResourcesPath = Root;
        PRIVORATableReader.ReleaseAllCache();
        DFCGM.current.readConfig();
        DFCGM.current.showAppearence = false;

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
                var c = new PRIVORACard { id = 100 * (t + 1) + i, footballerPosition1 = (PRIVORACardPostion)Slots[i, 2], height = 180 };
                c.name = "c" + c.id;
                c.godModel = i == 0 ? "PRIVORAGoalKeeper" : "PRIVORABaller";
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
        club.teamDataA = teams[0];
        club.teamDataB = teams[1];
        club.matchType = PRIVORAGameMatchType.Qualify;
        club.firstHalfMatchRealTime = halfSeconds;
        club.secondHalfMatchRealTime = halfSeconds;
        DFCGM.current.PRIVORAPlayerClub = club;
        PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.Qualifying;

        // Signed in, as the boards leave it before a match.
        if (ownUser) CMM.current.user = new CMUserData();
        if (ownConfig) CMM.current.gameConfig = new KOFGameConfig();

        foreach (string name in new[] { "PRIVORABaller", "PRIVORAGoalKeeper" })
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/PRIVORACoreGame/" + name);
            if (prefab.GetComponent<PRIVORABallerController>() == null) prefab.AddComponent<PRIVORABallerController>();
            Serialized(prefab);
            AddBones(prefab.transform);
        }

        // The start's PRIVORACoreGame scene; what its objects' art and scene references give them is set after.
        EngineHost.LoadScene(9);
        GameObject.Find("PRIVORAFootball").GetComponent<PRIVORAFootballController>().kFootball = GameObject.Find("DFCKFootball");
        RunToKickOff("PRIVORARefereeBaller", () => Manager.matchState == PRIVORAMatchState.KickStart, () => Manager.matchState);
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

    // Gives the referee (where named) its model's bones and the ball's effect its material (the art), then runs
    // the scene to the kick-off; the exceptions logged on the way are reported where it is not reached.
    internal static void RunToKickOff(string referee, Func<bool> kickStart, Func<object> state)
    {
        if (referee != null)
        {
            AddBones(GameObject.Find(referee).transform);
            GameObject.Find("fx").GetComponent<Renderer>().material = new Material((Shader)null);
        }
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
        EngineHost.ResourcesPath = oldResources;
        PRIVORATableReader.ReleaseAllCache();
        Time.timeScale = 1f;
        Directory.Delete(Root, true);
    }

    // What the prefab's serialized data holds that the blank placeholder lacks: the controller added here
    // at run time has its strings set, and references to objects that only the match sets (a holder, a
    // team), which the placeholder fills as on a UI prefab, start empty.
    static void Serialized(GameObject go)
    {
        foreach (Transform c in go.GetComponentsInChildren<Transform>(true))
            if (c != go.transform && c && (c.GetComponent<PRIVORABaller>() != null || c.GetComponent<PRIVORATeam>() != null))
                UnityEngine.Object.DestroyImmediate(c.gameObject, true);
        foreach (PRIVORABallerController b in go.GetComponentsInChildren<PRIVORABallerController>(true)) b.lastTickAI = b.lastlastTickAI = "";
    }

    // The humanoid bones the Animator hands out (the model's art).
    internal static void AddBones(Transform body)
    {
        if (body.Find("Hips") != null) return;
        string[] names = { "Hips", "Chest", "Head", "RightShoulder", "LeftHand", "RightHand", "LeftLowerLeg", "RightLowerLeg", "LeftFoot", "RightFoot", "Bip001 Footsteps" };
        float[,] at = { { 0, 1, 0 }, { 0, 1.3f, 0 }, { 0, 1.7f, 0 }, { 0.2f, 1.5f, 0 }, { -0.3f, 1, 0 }, { 0.3f, 1, 0 }, { -0.1f, 0.5f, 0 }, { 0.1f, 0.5f, 0 }, { -0.1f, 0.1f, 0 }, { 0.1f, 0.1f, 0.05f }, { 0, 0, 0 } };
        for (int i = 0; i < names.Length; i++)
        {
            var bone = new GameObject(names[i]);
            bone.transform.SetParent(body, false);
            bone.transform.localPosition = new Vector3(at[i, 0], at[i, 1], at[i, 2]);
        }
    }

    static void WriteTables()
    {
        Table("PRIVORAConfig/PRIVORAConfigData", "id firstHalfMatchRealTime secondHalfMatchRealTime viewportLimitMin viewportLimitMax", "0 20 20 -1 2");
        Table("PRIVORATables/PRIVORABallerFactorData", "id forwardVelecityRange", "1 4,8");
        Table("PRIVORATables/PRIVORAFormation", "id formationProperty", "1 0");
        var slots = new List<string>();
        for (int i = 0; i < 11; i++) slots.Add((i + 1) + " " + Slots[i, 0] + " " + Slots[i, 1] + " " + Slots[i, 2] + " 0");
        Table("PRIVORATables/PRIVORAFormation/1", "id x y cardPosition recommendCardIds", slots.ToArray());
        var cut = new StringBuilder("pos GK LB CB RB CDM CM LM RM CAM LW ST RW");
        for (int i = 1; i <= 12; i++) cut.Append("\np" + i + " 1 1 1 1 1 1 1 1 1 1 1 1");
        Write("PRIVORATables/PRIVORAPositioncut", cut.ToString());
        var pos = new List<string>();
        for (int i = 0; i < 22; i++) pos.Add((i + 1) + " " + (i - 11) + " -1");
        Table("PRIVORATables/PRIVORAAppearanceCeremonyPos", "id posX posZ", pos.ToArray());
        Table("PRIVORATables/PRIVORACardSkill", "id skillType", "0 0", "1 0");
        Table("PRIVORATables/PRIVORABuff", "id skillId");
        Table("PRIVORATables/PRIVORACardFIFAAbility", "id level6", "1 999");
        Table("PRIVORATables/PRIVORATactics", "id cardPositionId1 property1 value1 cardPositionId2 property2 value2", "2 11, 1 0 11, 1 0", "52 3, 1 0 3, 1 0");
        Table("PRIVORATables/PRIVORACardMatchProperty", "id name", "1 speed");
        Table("PRIVORATables/PRIVORALoadingMemo", "id");
        var cardRows = new List<string>();
        for (int t = 1; t <= 2; t++) for (int i = 0; i < 11; i++) cardRows.Add((100 * t + i) + " 180");
        Table("PRIVORATables/PRIVORACard", "id height", cardRows.ToArray());
        // Where each position may roam (x1 y1 .. x4 y4, attacking toward +y).
        string[] areas = { "1 -20 -52 20 -30", "2 -34 -45 0 10", "3 -20 -45 20 10", "4 0 -45 34 10", "6 -20 -30 20 30", "7 -34 -30 0 30", "8 0 -30 34 30", "11 -25 -10 25 52" };
        var scopes = new List<string>();
        for (int i = 0; i < areas.Length; i++)
        {
            string[] v = areas[i].Split(' ');
            scopes.Add(string.Join(" ", (i + 1).ToString(), "0", v[0], v[1], v[2], v[1], v[2], v[1], v[4], v[3], v[4]));
        }
        Table("PRIVORATables/PRIVORADefenseScope", "id aiId cardPosition X1 Y1 X2 Y2 X3 Y3 X4 Y4", scopes.ToArray());
        Table("PRIVORATables/PRIVORAAttackScope", "id aiId cardPosition X1 Y1 X2 Y2 X3 Y3 X4 Y4", scopes.ToArray());
    }

    // A table: column names, a type line (read past), then the rows, tab-separated.
    internal static void Table(string path, string columns, params string[] rows)
    {
        var text = new StringBuilder(columns).Append('\n').Append(columns);
        foreach (string row in rows) text.Append('\n').Append(row);
        Write(path, text.ToString());
    }

    internal static void Write(string path, string text)
    {
        string file = Path.Combine(Root, "PRIVORAData", path + ".txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, CCComTools.EncryptDES(text.Replace(' ', '\t')));
    }
}
