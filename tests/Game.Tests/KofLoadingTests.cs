using System;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The KOF entry's loading job on the shipped tables: GM reads its config, the entryGame reply of a club that has
// done the guide becomes GM's club (its cards and bag items completed from the tables), then the Loading scene of
// the start's scene list shows a loading memo, caches its tables and opens the main menu (Community).
public class KofLoadingTests : IDisposable
{
    readonly TestStage stage_ = new TestStage();
    PomeloTestServer server_;

    public void Dispose() => TestEngine.EndJob(server_, stage_);

    static JsonObject Json(params object[] kv) { return PomeloTestServer.Json(kv); }

    // The club as the game server sends it: card and item ids only, the rest is in the tables.
    static JsonObject Club()
    {
        var cards = new JsonArray();
        var starting = new JsonArray();
        for (int i = 1; i <= 16; i++) cards.Add(Json("id", i, "level", 1, "star", 1));
        for (int i = 1; i <= 11; i++) starting.Add(i);
        return Json("name", "club", "level", 1, "badgeId", 1, "borderId", 25, "cards", cards,
            "lineup", Json("captainCardId", 1, "cardStartingIds", starting, "formationId", 1, "coachId", 1, "tacticsAttackId", 2, "tacticsDefendId", 52),
            "guideStates", new JsonArray { Json("id", 88, "state", 1) }, "items", new JsonArray { Json("id", 1, "type", 22, "number", 10) });
    }

    [Fact]
    public void TheEnteredClubIsCompletedFromTheTablesAndTheLoadingSceneCachesThemAndOpensTheMainMenu()
    {
        server_ = new PomeloTestServer((route, m) => route == "gate.gateHandler.queryEntry" ? server_.Gate()
            : PomeloTestServer.Sealed(route == "game.playerHandler.entryGame" ? Club() : Json()));
        CMM.current.server = new KOFServerList { host = server_.Host, port = server_.Port, debug = CMDebugState.ASync };
        CCPomeloManager.current.setUseDebugState(CMDebugState.ASync);
        CCTableReader.ReleaseAllCache();
        GM.current.readConfig();
        GM.current.buildLoadingMemo();
        GM.current.loadingTxt = false;
        GM.current.playerClub = null;
        CCPomeloManager.current.ConnectGate(server_.Host, server_.Port);
        Assert.True(TestEngine.RunUntil(GM.current.getConnectGateState));

        GM.current.StartCoroutine(GM.current.enterGame(1, 1));
        Assert.True(TestEngine.RunUntil(() => GM.current.playerClub != null));
        PlayerClubData club = GM.current.playerClub;
        Assert.False(club.isNewClub());
        Assert.Equal(16, club.cards.Length);
        Assert.Equal("GoalKeeper", club.cards[0].godModel);
        Assert.Equal(CardPostion.ST, club.cards[10].footballerPosition1);
        Assert.True(club.cards[10].speed > 0);
        Assert.Contains(club.items, i => i.id == 1 && i.type == ClassType.ConsumeItem && i.number == 10 && i.name != "");

        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        LoadingController loading = null;
        Assert.True(TestEngine.RunUntil(() => (loading = UnityEngine.Object.FindObjectOfType<LoadingController>()) != null));
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        TestEngine.RunFrames(1);
        Assert.Equal(GM.current.loadingMemo.memo, loading.transform.Find("loadingText_").GetComponent<Text>().text);
        Assert.True(TestEngine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 4));
        Assert.NotNull(GM.current.communityController);
        Assert.True(GM.current.loadingTxt);
    }
}
