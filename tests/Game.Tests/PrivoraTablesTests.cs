using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The PRIVORA jobs that rest on the shipped tables alone: the loading scene on the way to the main menu, and a
// reward list that holds a card beside an item.
public class PrivoraTablesTests : System.IDisposable
{
    readonly TestStage stage_ = new TestStage();

    public void Dispose() { stage_.Dispose(); }

    [Fact]
    public void TheLoadingSceneCachesTheMatchTablesShowsATipAndLoadsTheMainMenu()
    {
        PRIVORATableReader.ReleaseAllCache();
        DFCGM.current.loadingTxt = false;
        DFCGM.current.PRIVORAPlayerClub = new PRIVORAPlayerClubData();
        CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
        TestEngine.RunFrames(2);
        Assert.Equal((int)CMSceneLevel.PRIVORALoading, SceneManager.GetActiveScene().buildIndex);
        PRIVORALoadingController loading = Object.FindObjectOfType<PRIVORALoadingController>();
        Assert.Equal(PRIVORAEntityFactory.createBySource<PRIVORALoadingMemo>()[0].memo, ScreensSetup.Field<Text>(loading, "text_").text);

        Assert.True(TestEngine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)CMSceneLevel.PRIVORACommunity, 600));
        Assert.True(DFCGM.current.loadingTxt);
        Assert.Contains(DFCGM.current.cacheTablePRIVORAFormation, f => f.id == 1);
        EngineHost.LoadScene(TestEngine.EmptyScene);
    }

    // A card is no item: the reward cell keeps its art for it, and its tip is the card's.
    [Fact]
    public void ACardAmongTheEggRewardsGetsACellAndItsTipLikeTheItemBesideIt()
    {
        ScreensSetup.SignedIn();
        DFCGM.current.PRIVORAPlayerClub = new PRIVORAPlayerClubData();
        var board = CMM.current.ui.show<PRIVORAColoredEggBoard>("Prefabs/UI/Lineup/");
        board.loadData(new PRIVORAItemGroup { contexts = (int)PRIVORAClassType.Card + ",1,1;" + (int)PRIVORAClassType.PRIVORAConsumeItem + ",1,2" });
        TestEngine.RunFrames(3);

        PRIVORAColoredEggCell[] cells = board.GetComponentsInChildren<PRIVORAColoredEggCell>();
        Assert.Equal(2, cells.Length);
        Assert.Equal(PRIVORAEntityFactory.create<PRIVORAConsumeItem>(1).name, ScreensSetup.Field<Text>(cells[1], "nameTxt").text);
        ScreensSetup.Field<Button>(cells[0], "openBtn").onClick.Invoke();
        PRIVORACommonTip tip = CMM.current.ui.GetComponentInChildren<PRIVORACommonTip>();
        Assert.Equal(PRIVORAEntityFactory.create<PRIVORACard>(1).name, ScreensSetup.Field<Text>(tip, "title").text);
    }
}
