/*
 * Holds a club's lineup and the server message types around it. Lineup stores ids for formation,
 * coach, tactics, starting cards and set-piece takers. It turns those ids lazily into entity
 * objects and rebuilds each one when its id changes. Its starting-card array is built from the
 * player club's cards and filled with attributes adjusted for the formation. Table entities
 * describe field positions and AI scopes, and a set of comparers orders cards, mail, tasks, logs
 * and coaches. Each qualify request type sets its route in its constructor, and most copy response
 * fields that are present onto GM.current.playerClub after running the base sync.
 */
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;
using SimpleJson;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each derived entity property below caches an object and compares its id with the backing id
/// field on every read. Assigning a new formationId, coachId or tactics id is therefore enough for
/// the next read to build a fresh object, with no explicit reset. The starting-card array is the
/// exception: it is cleared only through cardStartingIds or resetCardData.
/// </summary>
public class Lineup : DiskDataBase
{
    /// <summary>
    /// Backing store for cardStartingIds. It is written only through the property setter, so the
    /// cached cardStarting_ array is always dropped along with it.
    /// </summary>
    private int[] cardStartingIds_;

    [CCAsyncResponse] public TotalCards[] tmpTotalCardList;

    [CCAsyncResponse] public Card[] tmpLendCardIdInfos;

    [CCAsyncRequest]
    [CCAsyncResponse]
        public FormationBuff tmpFormationBuff;

    [CCAsyncResponse] public LotBuffInfo tmpLotsBuff;

    [CCAsyncResponse]
    [CCAsyncRequest]
    public TacticsAttackType newTacticsAttackId;

    [CCAsyncResponse]
    [CCAsyncRequest]
    public TacticsDefenseType newTacticsDefendId; 

    [CCTableCol]
    [CCAsyncRequest]
    [CCAsyncResponse]
    public int[] cardStartingIds
    {
        get { return cardStartingIds_; }
        set
        {
            cardStartingIds_ = value;
            // Clearing the cache makes the next cardStarting read rebuild from the new ids.
            // Without this, the previous cards would still be returned for the new id list.
            cardStarting_ = null;           
        }
    }

    /// <summary>
    /// Built lazily by the cardStarting getter. Null means it has not been built yet or has been
    /// invalidated.
    /// </summary>
    protected CardData[] cardStarting_;
    /// <summary>
    /// Forces the next cardStarting read to rebuild. Use it when formationId, b_isTeamB or the
    /// cards' own values change, because none of these clear the cache.
    /// </summary>
    public void resetCardData()
    {
        cardStarting_ = null;    	
    }

    /// <summary>
    /// get card no matter its a server data or disk data
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    protected virtual CardBase getCardBaseById(int id)
    {
        // Linear search over the player club's cards that returns null when no card has the id.
        // Because the method is virtual, subclasses can fetch cards from another source.
        return GM.current.playerClub.cards.FirstOrDefault(a => a.id == id);
    }

    /// <summary>
    /// Side flag passed into getAttributeByFormation. It also decides whether fetter and armor
    /// values are recomputed while cardStarting is built.
    /// </summary>
    private bool b_isTeamB_;
    public bool b_isTeamB { get { return b_isTeamB_; } set { b_isTeamB_ = value; } }

    /// <summary>
    /// Builds one CardData per starting id in the same order, so index i is also the slot passed to
    /// getAttributeByFormation. For example, ids {7, 12} give a two-element array whose element 1
    /// comes from card 12 placed in slot 1. The result is cached until cardStartingIds is set or
    /// resetCardData is called.
    /// </summary>
    public virtual CardData[] cardStarting
    {
        get
        {
            if (cardStarting_ == null)
            {
                // An empty id array yields an empty result, and a null id array throws here.
                cardStarting_ = new CardData[cardStartingIds.Length];

                for (int i = 0; i < cardStartingIds.Length; i++)
                {
                    CardBase card = getCardBaseById(cardStartingIds[i]);

                    cardStarting_[i] = CardData.create(card);

                    // The fetter refresh against gameTotalCardList and the armor recalculation run
                    // before the attribute loop, so the team B values read below already include
                    // them.
                    if(b_isTeamB)
                    {
                        card.isOnFetterAll(GM.current.playerClub.gameTotalCardList, RefreshFetterType.AllCards);
                        card.calArmor();
                    }

                    // abilityValue is cleared before the attributes are written, discarding
                    // whatever CardData.create put there.
                    cardStarting_[i].abilityValue = 0;
                    // Every name in CardBase.AttributeNames is written. Reading formation here can
                    // create a new Formation entity if formationId has changed since the last
                    // read.
                    for (int j = 0; j < CardBase.AttributeNames.Length; ++j)
                        cardStarting_[i].setValue(CardBase.AttributeNames[j],
                            card.getAttributeByFormation(CardBase.AttributeNames[j], formation, b_isTeamB, i));

                }

            }
            return cardStarting_;
        }
    }

    public int getTotalAbillity()
    {
        return 0;
    }

    /// <summary>
    /// Sums abilityValue across the given cards and casts the total to int. An empty array gives 0.
    /// </summary>
    private int getTotalAbillity(CardData[] cards)
    {
        return (int)cards.Select(a => a.abilityValue).Sum();
    }


    /// <summary>
    /// Asks CCEntityFactory for a new Formation only when the cache is empty or holds a different
    /// id. Repeated reads with the same formationId return the same object.
    /// </summary>
    [CCIgnore]
    public Formation formation
    {
        get
        {
            if (formation_ == null || formation_.id != formationId)
            {
                formation_ = CCEntityFactory.create<Formation>(formationId);
            }
            return formation_;
        }

    }

    [CCAsyncResponse] [CCAsyncRequest] [CCTableCol] public int formationId;
  private Formation formation_;


    /// <summary>
    /// Filled once from CCEntityFactory.createBySource and never reassigned afterwards. Each Lineup
    /// therefore keeps the full DefenseScope row set, independent of formation or tactics.
    /// </summary>
    private DefenseScope[] defenseScopes_;
    [CCIgnore]
    public DefenseScope[] defenseScopes
    {
        get
        {
            if (defenseScopes_ == null)
            {
                defenseScopes_ = CCEntityFactory.createBySource<DefenseScope>();
            }
            return defenseScopes_;
        }
    }


    /// <summary>
    /// Same one-time loading as defenseScopes, using the AttackScope rows.
    /// </summary>
    private AttackScope[] attackScopes_;
    [CCIgnore]
    public AttackScope[] attackScopes
    {
        get
        {
            if (attackScopes_ == null)
            {
                attackScopes_ = CCEntityFactory.createBySource<AttackScope>();
            }
            return attackScopes_;
        }
    }

    /// <summary>
    /// Rebuilt through CCEntityFactory whenever coachId no longer matches the cached coach's id.
    /// </summary>
    [CCIgnore]
    public Coach coach
    {
        get
        {
            if (coach_ == null || coach_.id != coachId)
            {
                coach_ = CCEntityFactory.create<Coach>(coachId);
            }
            return coach_;
        }
    }


    [CCAsyncRequest] [CCAsyncResponse]
    [CCTableCol]
    public int coachId;


    private Coach coach_;

    [CCTableCol]
    [CCAsyncRequest] [CCAsyncResponse]
    public int captainCardId;

    [CCAsyncResponse] public int tmpSecretaryClothId = -99;

    [CCAsyncResponse] public int tmpSecretaryFashionClothId = -99;

    [CCAsyncResponse] public int tmpCaptainCardId = -99;


    [CCAsyncResponse] [CCAsyncRequest] [CCTableCol] public int penaltyKickCardId;
    [CCTableCol] [CCAsyncResponse]
    [CCAsyncRequest]
    public int freeKickCardId;
    [CCAsyncResponse]
    [CCAsyncRequest]
    [CCTableCol]
    public int rightCornerKickCardId;
    [CCTableCol] [CCAsyncResponse]
    [CCAsyncRequest]
    public int leftCornerKickCardId;
    [CCTableCol] [CCAsyncResponse]
    [CCAsyncRequest]
    public int rightLineThrowCardId;
    [CCAsyncRequest] [CCAsyncResponse]
    [CCTableCol]
    public int leftLineThrowCardId;


    //球队战力评分
    [CCAsyncRequest] [CCAsyncResponse]
    public int strength;

    [CCTableCol] [CCAsyncResponse]
    [CCAsyncRequest]
    public int tacticsAttackId;
    private Tactics tacticsAttack_;

    [CCAsyncResponse]
    [CCTableCol] [CCAsyncRequest]
    public int tacticsDefendId;

    [CCAsyncRequest] [CCAsyncResponse]
    public LockedCardIdInfo[] lockedCardIdInfos;
    private Tactics tacticsDefend_;

    /// <summary>
    /// Attack and defend tactics are cached separately. Each is recreated only when its own id
    /// field no longer matches the cached object.
    /// </summary>
    [CCIgnore]
    public Tactics tacticsAttack
    {
        get {
            if (tacticsAttack_ == null ||tacticsAttack_.id != tacticsAttackId){
                tacticsAttack_ = CCEntityFactory.create<Tactics>(tacticsAttackId);
            }
            return tacticsAttack_;
        }
    }

    [CCIgnore]
    public Tactics tacticsDefend
    {
        get
        {
            if (tacticsDefend_ == null || tacticsDefend_.id != tacticsDefendId)
            {
                tacticsDefend_ = CCEntityFactory.create<Tactics>(tacticsDefendId);
            }
            return tacticsDefend_;
        }
    }


    /// <summary>
    /// Linear scan that returns the first entry whose lockedCardId matches, or null when the array
    /// is null or nothing matches. With one entry {borrowCardId 5, lockedCardId 9}, a call with 9
    /// returns it. A call with 5 returns null, because borrowCardId is not searched.
    /// </summary>
    public LockedCardIdInfo GetLockedCardsInfoById(int cardId)
    {
        if (lockedCardIdInfos != null)
        {
            for (int k = 0, o = lockedCardIdInfos.Length; k < o; k++)
            {
                if (cardId == lockedCardIdInfos[k].lockedCardId)
                {
                    return lockedCardIdInfos[k];
                }
            }
        }
        return null;
    }
}



/// <summary>
/// Response pair of a borrowed card id and a locked card id. Lineup looks entries up by
/// lockedCardId only.
/// </summary>
public class LockedCardIdInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
        public int borrowCardId;
    [CCAsyncResponse]
        public int lockedCardId;
}


[Serializable]
public class FormationPosInfo : CCTableEnity
{
    [CCTableCol] public float x;
    [CCTableCol] public float y;
    [CCTableCol] public CardPostion cardPosition;

    /// <summary>
    /// Maps field coordinates to a position relative to the rect's centre. Each coordinate is
    /// shifted so the field centre is zero, divided by the field width or length, then scaled by
    /// the rect width or height. Example: with a field 100 wide, x = 75 and a rect 200 wide, the
    /// result is (75 - 50) / 100 * 200 = 50.
    /// </summary>
    public Vector2 toUIPosition(Rect rect)
    {
        return new Vector2((x - GM.current.field.Width * 0.5f) / GM.current.field.Width * rect.width, (y - GM.current.field.Length * 0.5f) / GM.current.field.Length * rect.height);
    }

    /// <summary>
    /// Uses the same centring as toUIPosition, but in field units, with field y placed on the 3D z
    /// axis at height 0. Example: on a field 100 by 60, the point (50, 30) maps to (0, 0, 0).
    /// </summary>
    public Vector3 to3DPosition()
    {
        return new Vector3(x - GM.current.field.Width * 0.5f, 0, y - GM.current.field.Length * 0.5f);
    }

}

/// <summary>
/// Table row giving four corner points for one aiId and card position. Lineup.defenseScopes loads
/// every row of this type.
/// </summary>
public class DefenseScope : CCTableEnity
{
    [CCTableCol]
    public int aiId;

    [CCTableCol]
    public CardPostion cardPosition;

    [CCTableCol]
    public float X1;

    [CCTableCol]
    public float Y1;

    [CCTableCol]
    public float X2;

    [CCTableCol]
    public float Y2;

    [CCTableCol]
    public float X3;

    [CCTableCol]
    public float Y3;

    [CCTableCol]
    public float X4;

    [CCTableCol]
    public float Y4;
}

/// <summary>
/// Table row giving two points for one aiId and card position. Lineup.attackScopes loads every row
/// of this type.
/// </summary>
public class AttackScope : CCTableEnity
{
    [CCTableCol]
    public int aiId;

    [CCTableCol]
    public CardPostion cardPosition;

    [CCTableCol]
    public float X1;

    [CCTableCol]
    public float Y1;

    [CCTableCol]
    public float X2;

    [CCTableCol]
    public float Y2;
}

#region MatchCareer
 /// <summary>
 /// Response holder whose route is fixed in the constructor. The elite arrays mirror the normal
 /// arrays field for field.
 /// </summary>
 public class MatchCareer : CCAsyncNetEntity
 {
     public MatchCareer()
     {
         route = "game.matchHandler.getMatchCareer";
     }
	 
     /// <summary>
     /// 星星数
     /// </summary>
     [CCAsyncResponse] public int[] stars;

     /// <summary>
     /// 第一次奖励状态
     /// </summary>
     [CCAsyncResponse] public int[] rewards;

     /// <summary>
     /// 全星奖励1状态
     /// </summary>
     [CCAsyncResponse] public int[] fullStarRewards1;

     /// <summary>
     /// 全星奖励2状态
     /// </summary>
     [CCAsyncResponse] public int[] fullStarRewards2;

     /// <summary>
     /// 全星奖励3状态 
     /// </summary>
     [CCAsyncResponse] public int[] fullStarRewards3;

     /// <summary>
     /// 星星数
     /// </summary>
     [CCAsyncResponse] public int[] eliteStars;

     /// <summary>
     /// 第一次奖励状态
     /// </summary>
     [CCAsyncResponse] public int[] eliteRewards;

     /// <summary>
     /// 全星奖励1状态
     /// </summary>
     [CCAsyncResponse] public int[] eliteFullStarRewards1;

     /// <summary>
     /// 全星奖励2状态
     /// </summary>
     [CCAsyncResponse] public int[] eliteFullStarRewards2;

     /// <summary>
     /// 全星奖励3状态
     /// </summary>
     [CCAsyncResponse] public int[] eliteFullStarRewards3;
 }

 public class GetServerUserNumWrapper : CCAsyncNetEntity
 {
     /// <summary>
     /// Only the route is set here. isEnterGame keeps -99 unless a response writes it.
     /// </summary>
     [CCAsyncResponse] public int isEnterGame = -99;
     public GetServerUserNumWrapper()
     {
         this.route = "game.playerHandler.getServerUserNum";
     }
 }

/// <summary>
 /// 极速通关学员
 /// </summary>
 public class MatchTopspeed : CCAsyncNetEntity
 {
     [CCAsyncResponse] public int smallId;
     [CCAsyncResponse] public int star;
 }

 /// <summary>
 /// 超级特训学员
 /// </summary>
 public class MatchTrain : CCAsyncNetEntity
 {
     [CCAsyncResponse] public int smallId;
     [CCAsyncResponse] public int star;

 }

 /// <summary>
 /// 热身训练学员
 /// </summary>
 public class MatchWarmUp : CCAsyncNetEntity
 {
     [CCAsyncResponse] public int smallId;
     [CCAsyncResponse] public int star;
 }
#endregion

/// <summary>
/// Response entry giving a buff type and the window from startTime to endTime.
/// </summary>
public class BuffListInfo : CCAsyncNetEntity {
    [CCAsyncResponse] public BuffType type;
    [CCAsyncResponse] public DateTime startTime;
    [CCAsyncResponse] public DateTime endTime;
}

/// <summary>
/// Returns y minus x, so cards with more soul stones sort first. Example: x with 3 and y with 8
/// returns 5, which places y ahead.
/// </summary>
public class CardSoulStoneNumberComparer : IComparer<Card>
{
    public int Compare(Card x, Card y)
    {
        return y.soulStoneNumber - x.soulStoneNumber;
    }
}

/// <summary>
/// Highest abilityValue first, since the result is y minus x.
/// </summary>
public class CardOrderComparer : IComparer<Card>
{
    public int Compare(Card x, Card y)
    {
        return y.abilityValue - x.abilityValue;    
    }
}

/// <summary>
/// Orders mail by the integer value of state ascending, then by id descending. It returns 0 only
/// when both match. Example: same state with ids 4 and 9 gives 9 - 4 = 5, so mail 9 comes first.
/// </summary>
public class MailOrderComparer : IComparer<Mail>
{
    public int Compare(Mail x, Mail y)
    {
        if (x.state.CompareTo(y.state) != 0)
            return (int)x.state - (int)y.state;
        if (x.id.CompareTo((y.id)) != 0)
            return y.id - x.id;
        return 0;
    }
}

/// <summary>
/// Higher state values sort first.
/// </summary>
public class TaskDailyOrderComparer : IComparer<AsyncTaskDaily>
{
    public int Compare(AsyncTaskDaily x, AsyncTaskDaily y)
    {
        return (int)y.state - (int)x.state;
    }
}
/// <summary>
/// Higher ids sort first.
/// </summary>
public class TaskDailyOrderComparerById : IComparer<AsyncTaskDaily>
{
    public int Compare(AsyncTaskDaily x, AsyncTaskDaily y)
    {
        return y.id - x.id;
    }
}
/// <summary>
/// Higher state values sort first, as with the daily tasks.
/// </summary>
public class TaskMainOrderComparer : IComparer<AsyncTaskMain>
{

    public int Compare(AsyncTaskMain x, AsyncTaskMain y)
    {
        return (int)y.state - (int)x.state;
    }    
}

/// <summary>
/// Higher ids sort first.
/// </summary>
public class TaskMainOrderComparerById : IComparer<AsyncTaskMain>
{
    public int Compare(AsyncTaskMain x, AsyncTaskMain y)
    {
        return y.id - x.id;
    }
}

/// <summary>
/// Same ordering as CardOrderComparer: highest abilityValue first.
/// </summary>
public class CurChallengeCardsOrderComparer : IComparer<Card>{
    public int Compare(Card x, Card y)
    {
        return y.abilityValue - x.abilityValue;    
    }        
}

/// <summary>
/// Higher state values sort first.
/// </summary>
public class ArenaLogOrderComparer : IComparer<ArenaLog>
{
    public int Compare(ArenaLog x, ArenaLog y)
    {
        return (int)y.state - (int)x.state;
    }        
}


/// <summary>
/// Higher coach ids sort first.
/// </summary>
public class CoachOrderComparer : IComparer<AsyncCoach>
{
    public int Compare(AsyncCoach x, AsyncCoach y)
    {
        return y.id - x.id;
    }
}

/// <summary>
/// Table row of three float thresholds.
/// </summary>
public class PositionCutImageRange : CCTableEnity
{
    [CCTableCol]
    public float level1;

    [CCTableCol]
    public float level2;

    [CCTableCol]
    public float level3;

}


public class PushList : CCEnity
{
    [CCTableCol] public string message;

    [CCTableCol] public DateTime time;

    [CCTableCol] public bool isOpen;

    [CCTableCol] public DateTime endTime;

    /// <summary>
    /// A push is due only while isOpen is true and endTime is still ahead of the local clock. The
    /// time field is not checked here.
    /// </summary>
    public bool isPush{ get { return isOpen && endTime > DateTime.Now; } }
}


/// <summary>
/// 劳力士杯相关 
/// </summary>
#region 
public class GetQualifyRankings : SyncToMemoryObject
{

    public GetQualifyRankings()
    {
        route = "game.qualifyHandler.getQualifyRankings";
    }

    [CCAsyncResponse]
    public QualifyingClub[] rankInfoList;

    [CCAsyncResponse]
    public QualifyingClub selfRankInfo;

    /// <summary>
    /// Runs the base sync first, then copies into playerClub only the fields that arrived non-null.
    /// A response that lacks one of them leaves the previous club value in place.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();

        if (rankInfoList != null)
        {
            GM.current.playerClub.rankInfoList = rankInfoList;
        }

       if (selfRankInfo != null)
       {
            GM.current.playerClub.selfRankInfo = selfRankInfo;
       }        
    }

    /// <summary>
    /// Runs only the base sync and skips the copies into playerClub.
    /// </summary>
    public void tth()
    {
        base.syncToMemory();
    }

}

public class GetLastQualifyRankings : SyncToMemoryObject
{
    public GetLastQualifyRankings()
    {
        route = "game.qualifyHandler.getLastQualifyRankings";
    }

    [CCAsyncResponse]
    public QualifyingClub[] lastRankInfoList;
    /// <summary>
    /// Replaces playerClub.lastRankInfoList only when the response carried a list.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();

        if (lastRankInfoList != null)
        {
            GM.current.playerClub.lastRankInfoList = lastRankInfoList;
        }
    }

    public void tti()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Sends a club id and an npc id. otherQualifyRank is not copied to playerClub and stays on this
/// object.
/// </summary>
public class GetQualifyRankingByClubID : SyncToMemoryObject
{
    public GetQualifyRankingByClubID()
    {
        route = "game.qualifyHandler.getQualifyRankingByClubID";
    }

    [CCAsyncRequest]
    public int clubId;

    [CCAsyncRequest]
    public int npcID;

    [CCAsyncResponse]
    public int otherQualifyRank = -99;


    public override void syncToMemory()
    {
        base.syncToMemory();
    }

    public void ttj()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Carries no request or response fields of its own, so syncing does only what the base sync does.
/// </summary>
public class BuyQualifyTime : SyncToMemoryObject
{
    public BuyQualifyTime()
    {
        route = "game.qualifyHandler.buyQualifyTime";
    }

	public override void syncToMemory()
    {
		base.syncToMemory();
	}

    public void ttk()
    {
        base.syncToMemory();
    }

}

/// <summary>
/// insertId is both sent and received.
/// </summary>
public class QualifyRevenge : SyncToMemoryObject
{
    public QualifyRevenge()
    {
        route = "game.qualifyHandler.qualifyRevenge";
    }

    [CCAsyncResponse]
    public Card[] arenaCards;

    [CCAsyncResponse]    
    public ArenaTeam arenaLineup;

    [CCAsyncResponse] [CCAsyncRequest]
    public int insertId = -99;

    /// <summary>
    /// insertId is an int, so it is compared with its initial -99 rather than null. A response that
    /// leaves it at -99 keeps playerClub.insertId unchanged.
    /// </summary>
    public override void syncToMemory() {
        base.syncToMemory();

        if (arenaLineup != null)
        {
            GM.current.playerClub.arenaLineup = arenaLineup;
        }

        if (arenaCards != null)
        {
            GM.current.playerClub.arenaCards = arenaCards;
        }

        if (insertId != -99)
        {
            GM.current.playerClub.insertId = insertId;
        }
    }

    public void ttl()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Replaces playerClub.qualifyMeterList only when the response carried a list.
/// </summary>
public class GetQualifyMeter : SyncToMemoryObject
{
    public GetQualifyMeter()
    {
        route = "game.qualifyHandler.getQualifyMeter";
    }

    [CCAsyncResponse]
    public QualifyMeterClub [] qualifyMeterList;

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (qualifyMeterList != null)
        {
            GM.current.playerClub.qualifyMeterList = qualifyMeterList;
        }

    }

    public void ttm()
    {
        base.syncToMemory();
    }

}

public class GetQualifyChallengersList : SyncToMemoryObject
{
    public GetQualifyChallengersList()
    {
        route = "game.qualifyHandler.getQualifyChallengers";
    }
    [CCAsyncResponse]
    public QualifyChallengersClub[] qualifyChallengersList;

    [CCAsyncResponse]
    public QualifyInfo qualifyInfo;

    /// <summary>
    /// Each of the two fields is copied independently, so a response with only qualifyInfo still
    /// updates that field and keeps the old challengers list.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();

        if (qualifyChallengersList != null)
        {
            GM.current.playerClub.qualifyChallengersList = qualifyChallengersList;
        }

        if (qualifyInfo != null)
        {
            GM.current.playerClub.qualifyInfo = qualifyInfo;
        }
    }

    public void ttn()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Sends a ranking, an opposing club id and an npc flag.
/// </summary>
public class LaunchQualifyChallenge : SyncToMemoryObject
{

    [CCAsyncResponse]
    public ArenaTeam arenaLineup;

    [CCAsyncResponse]
    public Card[] arenaCards;

    [CCAsyncResponse]
    public int insertId = -99;

    [CCAsyncRequest]
      public int ranking;

    [CCAsyncRequest]
      public int otherClubId;

    [CCAsyncRequest]
      public int npc;

    public LaunchQualifyChallenge()
    {
        route = "game.qualifyHandler.LaunchQualifyChallenge";
    }

    /// <summary>
    /// Uses the same copy pattern as QualifyRevenge: lineup, insertId and cards reach playerClub
    /// only when they are non-null or different from -99.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();

        if (arenaLineup != null)
        {
            GM.current.playerClub.arenaLineup = arenaLineup;
        }

       if (insertId != -99)
        {
            GM.current.playerClub.insertId = insertId;
        }


        if (arenaCards != null)
        {
            GM.current.playerClub.arenaCards = arenaCards;
        }
    }

    public void tto()
    {
        base.syncToMemory();
    }

}

public class GetLaunchQualifyChallengeResult : SyncToMemoryObject
{

    /// <summary>
    /// These two holders carry no request or response attribute. They are created fresh in the
    /// constructor.
    /// </summary>
    public MatchData our;
    public MatchData their;

    public GetLaunchQualifyChallengeResult()
    {
        route = "game.qualifyHandler.getLaunchQualifyChallengeResult";
        our = new MatchData();
        their = new MatchData();
    }


    [CCAsyncResponse]
      public int ourRanking;

    [CCAsyncResponse]
      public int up;

	[CCAsyncResponse] public int addDaimond = -99;
	[CCAsyncResponse] public int addMoney = -99;

    [CCAsyncRequest]
      public int ourGoal;

    [CCAsyncRequest]
      public int enemyGoal;

    [CCAsyncRequest]
      public int insertId;

    [CCAsyncRequest]
      public int revengeId;

    [CCAsyncRequest]
      public string homeDetailedResult;


	/// <summary>
	/// Only positive rewards are copied. The -99 default and a zero reward both leave
	/// playerClub.addDaimond and addMoney as they were.
	/// </summary>
	public override void syncToMemory()
	{
		base.syncToMemory();

		if (addDaimond > 0)
		{
			GM.current.playerClub.addDaimond = addDaimond;
		}
		if (addMoney > 0)
		{
			GM.current.playerClub.addMoney = addMoney;
		}
	}

    public void ttp()
    {
        base.syncToMemory();
    }

}

/// <summary>
/// Only the route differs from the parent. The reward copy in syncToMemory is inherited.
/// </summary>
public class SupplementGetLaunchQualifyChallengeResult : GetLaunchQualifyChallengeResult
{
    public SupplementGetLaunchQualifyChallengeResult()
    {
        route = "game.qualifyHandler.supplementGetLaunchQualifyChallengeResult";
        our = new MatchData();
        their = new MatchData();
    }
}

public class GetQualifyMeterDetailResult : SyncToMemoryObject
{

    public GetQualifyMeterDetailResult()
    {
        route = "game.qualifyHandler.getQualifyMeterDetailResult";
    }
    [CCAsyncRequest]
      public int insertId;

    [CCAsyncResponse]
      public string homeDetailedResult = "";

    /// <summary>
    /// Overridden to do nothing, so not even the base sync runs. homeDetailedResult stays on this
    /// object and starts as an empty string rather than null.
    /// </summary>
    public override void syncToMemory()
    {
      return;
    }


    /// <summary>
    /// Runs the base sync that syncToMemory skips.
    /// </summary>
    public void ttq()
    {
        base.syncToMemory();
    }
}

public class GetQualifyLeaguerInfo : SyncToMemoryObject
{
    public GetQualifyLeaguerInfo()
    {
        route = "game.qualifyHandler.getQualifyLeaguerInfo";
    }
    
    [CCAsyncResponse] public CommonAttribute commonAttribute;
    [CCAsyncResponse] public TotalCards[] tmpTotalCardList;
    [CCAsyncResponse] public RankLineUpData lineup;
    [CCAsyncResponse] public RankLineUpData lineupGuest;
    [CCAsyncResponse] public Card[] lineupGuestCards;
    [CCAsyncResponse] public Card[] lineupCards;

    [CCAsyncRequest] public int otherCludID;
    [CCAsyncRequest] public int npc;
    [CCAsyncRequest] public int homeoraway;


    /// <summary>
    /// Skips the base sync and stores one card list in playerClub.arenaCards: the guest cards when
    /// homeoraway is positive, otherwise the lineup cards. Example: homeoraway 1 stores
    /// lineupGuestCards and 0 stores lineupCards. Unlike the other types, a null list is stored
    /// too.
    /// </summary>
    public override void syncToMemory()
    {
        GM.current.playerClub.arenaCards = homeoraway > 0 ? lineupGuestCards : lineupCards;
    }

    public void ttr()
    {
        base.syncToMemory();
    }
}
#endregion
    /// <summary>
    /// Row of the challengers list that GetQualifyChallengersList stores in playerClub.
    /// </summary>
    public class QualifyChallengersClub : CCAsyncNetEntity
    {
        [CCAsyncResponse]
        public string clubName;

        [CCAsyncResponse]
        public int ranking = -99;

        [CCAsyncResponse]
        public int clubID = -99;

        [CCAsyncResponse]
        public int badgeId = -99;

        [CCAsyncResponse]
        public int borderId = -99;

        [CCAsyncResponse]
        public int strength = -99;

        [CCAsyncResponse]
        public int jerseyId = -99;

        [CCAsyncResponse]
        public int coachId = -99;

        [CCAsyncResponse]
        public int npc = -99;

    }

    /// <summary>
    /// Sent alongside the challengers list and stored in playerClub.qualifyInfo when present.
    /// </summary>
    public class QualifyInfo : CCAsyncNetEntity
    {

        [CCAsyncResponse]
        public DateTime qualifyEndTimes;

        [CCAsyncResponse]
        public int qualifyTime = -99;

        [CCAsyncResponse]
        public int qualifyBuyTimes = -99;

        [CCAsyncResponse]
        public int strength = -99;

        [CCAsyncResponse]
        public DateTime serverCurrentTime;

        [CCAsyncResponse]
        public int qualifyRevengeTimes = -99;


    }


                /// <summary>
                /// Entry of the list that GetQualifyMeter stores. Rankings, goals and insertId
                /// default to -99, while the club fields default to 0.
                /// </summary>
                public class QualifyMeterClub : CCAsyncNetEntity
            {

                    [CCAsyncResponse]
                    public int clubID;

                    [CCAsyncResponse]
                    public string clubName;

                    [CCAsyncResponse]
                    public int badgeId;

                    [CCAsyncResponse]
                    public int borderId;

                    [CCAsyncResponse]
                    public int strength;

                    [CCAsyncResponse]
                    public int jerseyId;

                    [CCAsyncResponse]
                    public int coachId;

                    [CCAsyncResponse]
                      public int ourRanking = -99;

                    [CCAsyncResponse]
                      public int enemyRanking = -99;

                    [CCAsyncResponse]
                      public int ourGoal = -99;

                    [CCAsyncResponse]
                      public int enemyGoal = -99;

                    [CCAsyncResponse]
                      public int insertId = -99;

                    [CCAsyncResponse]
                      public DateTime ctime;

                    [CCAsyncResponse]
                      public int npc;

                    [CCAsyncResponse]
                      public int homeClubID;

            }

                    /// <summary>
                    /// Row type used for rankInfoList, selfRankInfo and lastRankInfoList in the
                    /// ranking requests above.
                    /// </summary>
                    public class QualifyingClub : CCAsyncNetEntity
                  {
                      [CCAsyncResponse] public int rank;

                      [CCAsyncResponse] public int id;

                      [CCAsyncResponse] public int npc;

                      [CCAsyncResponse] public string name;

                      [CCAsyncResponse] public int badgeId;

                      [CCAsyncResponse] public int borderId;

                      [CCAsyncResponse] public int highest;
                  }

                  /// <summary>
                  /// Table row pairing a word with an integer type.
                  /// </summary>
                  public class RandomName : CCTableEnity
              {
                  [CCTableCol] public int type;
                  [CCTableCol] public string word;
              }
