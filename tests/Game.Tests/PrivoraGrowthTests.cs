using System.Linq;
using GameServer;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PRIVORA bag's upgrade board and an armour's compose, tapped from the main menu's bag button against the game-server
// stand-in.
public class PrivoraGrowthTests
{
    static string Shown(string name)
    {
        GameObject o = MenuPlayer.Find(name);
        return o == null ? null : o.GetComponent<Text>().text;
    }

    static long Held(MenuPlayer p, long type, long id)
    {
        return ((JsonArray)p.Club(Stack.Privora)["items"]).Cast<JsonObject>().Where(x => Schema.Long(x["type"]) == type && Schema.Long(x["id"]) == id)
            .Select(x => Schema.Long(x["number"]) ?? 0).Single();
    }

    // The bag's soul stone tab offers the upgrade board, which lists the amateur soul stones selected; its decompose,
    // confirmed, reaches the stand-in, which takes them, and what came back is shown as the bag empties of them.
    [Fact]
    public void PrivoraBagsSoulStonesGoThroughTheUpgradeBoardToTheStandIn()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA))
        {
            p.Click("PRIVORABtnItemFragment");
            p.Wait(() => Object.FindObjectsOfType<PRIVORADebrisBagItem>().Any(c => c.item_ != null));
            p.Click("tabs/PRIVORAItemBagTabSoulStone");
            p.Wait(() => Object.FindObjectsOfType<PRIVORADebrisBagItem>().Where(c => c.item_ != null).All(c => c.item_.type == PRIVORAClassType.PRIVORACardSoulStone));
            p.Click("PRIVORADebrisBagBoard(Clone)/decomPoseBtn");
            p.Wait(() => Shown("PRIVORAUpGrageBoard(Clone)/selectNumTex") == "10");   // card 1's ten soul stones, selected
            p.Click("PRIVORAUpGrageBoard(Clone)/decomposeBtn");
            p.Click("PRIVORAControllableConfirmBoard(Clone)/buttonConfirm_");
            p.Wait(() => MenuPlayer.Find("PRIVORACommonConfirmBoard(Clone)/accessoryContentTrans_/PRIVORADisplayItem(Clone)") != null);
            Assert.Equal(1, p.Requests("game.itemHandler.dcomposeUpGrage"));
            Assert.Equal(0, Held(p, 30, 1));
            p.Wait(() => MenuPlayer.Find("PRIVORAUpGrageBoard(Clone)") == null && !Object.FindObjectsOfType<PRIVORADebrisBagItem>().Any(c => c.item_ != null && c.item_.type == PRIVORAClassType.PRIVORACardSoulStone));
        }
    }

    // A bag of ten fragments of armour 1 (ArmorDebris 32): the fragment's compose board (five an armour), tapped, makes
    // one armour at the stand-in, which takes five fragments and 100 money and keeps the armour, as the client's club holds it.
    [Fact]
    public void PrivoraArmourComposedFromItsFragmentsOnTheirBoard()
    {
        using (var p = new MenuPlayer(CMServerType.PRIVORA, club => club["items"] = new JsonArray { PomeloServer.Json("id", 1L, "type", 32L, "number", 10L) }))
        {
            p.Click("PRIVORABtnItemFragment");
            p.Wait(() => Object.FindObjectsOfType<PRIVORADebrisBagItem>().Any(c => c.item_ != null));
            p.Click("PRIVORADebrisBagItem(Clone)/ItemButton_");
            p.Click("PRIVORAItemBagItemDetail(Clone)/compoundBtn_");
            Assert.Equal("5", Shown("PRIVORADebrisBagComposite(Clone)/compositeNumberText_"));
            p.Click("PRIVORADebrisBagComposite(Clone)/compositeButton_");
            p.Wait(() => DFCGM.current.PRIVORAPlayerClub.items.Any(i => i.type == PRIVORAClassType.PRIVORAArmor && i.id == 1));
            Assert.Equal(5, Held(p, 32, 1));
            Assert.Equal(1, Held(p, 31, 1));
            Assert.Equal(9900L, p.Club(Stack.Privora)["money"]);
        }
    }
}
