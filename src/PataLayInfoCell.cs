/*
 * Displays one guard in a floor's list and opens that guard's full profile on tap. loadData fills
 * name, strength, rank and lock text and rebuilds the border avatar. The tap handler ignores taps
 * within half a second of the last one, queries the server, and merges the reply with the stored
 * list entry into an ArenaClub for a ShareBoard.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PataLayInfoCell : MonoBehaviour
{


    [SerializeField] protected Button IconBtn;//个人
    [SerializeField] protected Text RankNumTxt;
    [SerializeField] protected Transform clubBorderTrans;
    [SerializeField] protected GameObject clubBorder;
    [SerializeField] protected Text ClubName;
    [SerializeField] protected Text ClubCombat;
    [SerializeField] protected Text ClubLock;

    float time_;

    protected PataChallengersListClubListInfo pataMeterClub;

    void Start()
    {
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        // Starting at -0.5 lets the first tap pass even at Time.time 0, since 0 - (-0.5) is not
        // below 0.5.
        time_ = -0.5f;
    }

    public void loadData(PataChallengersListClubListInfo clud, int index)
    {
        pataMeterClub = clud;
        ClubName.text = clud.name;
        ClubCombat.text = clud.strength.ToString();
        RankNumTxt.text = index.ToString();
        // Any positive locking value shows the lock text; zero or less clears it.
        ClubLock.text = clud.locking > 0 ? "锁定" : "";

        // Every loadData call removes the previous border under clubBorderTrans before adding a new one.
        if (clubBorder != null && clubBorder.transform.parent == clubBorderTrans) Destroy(clubBorder);
        // GetBorderId picks the border prefab from the guard's borderId and id; it is then
        // parented without keeping its world position.
        GameObject br = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(clud.borderId, clud.id));
        clubBorder = Instantiate(br);
        clubBorder.transform.SetParent(clubBorderTrans.transform, false);
        BorderAvter bas = clubBorder.GetComponent<BorderAvter>();
        bas.load(clud.badgeId, MatchType.None, false);
        bas.loadWorldRank(clud.id);
    }


    #region  点击查看对手信息

    private void showEnemyInfoClick()
    {
        if (Time.time - time_ < 0.5f) return;
        time_ = Time.time;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnEnemyInfoClick());
    }

    /// <summary>
    /// 点击查看对手信息
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator OnEnemyInfoClick()
    {
        var api = new QueryPataMatchChallengerInfo();
        api.otherClubID = pataMeterClub.clubId;
        api.npc = pataMeterClub.npc;
        api.otherClubAreaID = pataMeterClub.clubAreaId;
        yield return StartCoroutine(api.sync());
        if (api.hasServerError) yield break;
        api.syncToMemory();

        // The list entry supplies id, border, name and badge, and the server reply supplies
        // attributes, cards and lineups.
        ArenaClub arenaclub = new ArenaClub();
        arenaclub.id = pataMeterClub.id;
        arenaclub.borderId = pataMeterClub.borderId;
        arenaclub.clubName = pataMeterClub.name;
        arenaclub.badgeId = pataMeterClub.badgeId;
        arenaclub.commonAttribute = api.commonAttribute;
        arenaclub.tmpTotalCardList = api.tmpTotalCardList;
        arenaclub.lineup = api.lineup;
        arenaclub.lineupGuest = api.lineupGuest;
        arenaclub.lineupGuestCards = api.lineupGuestCards;
        arenaclub.lineupCards = api.lineupCards;
        // Guards with npc above 0 get area id -99; all others take the current user's area id.
        arenaclub.clubAreaId = pataMeterClub.npc > 0 ?  //NPC
            -99 : CMM.current.user.areaId;

        Card[] cards = api.lineupGuestCards;
        ShareBoard board = CMM.current.ui.show<ShareBoard>();
        board.loadData(arenaclub, cards);
        // The honor room is closed for NPC guards only.
        if (pataMeterClub.npc > 0)
        {
            board.closeHonorRoom();
        }
    }


    #endregion
}
