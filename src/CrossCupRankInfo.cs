/*
 * Shows one club row of a ranking list. load resets the row's widgets and applies the self,
 * champion or server styling. It then fills the texts, rebuilds the club border and the reward
 * icons, and shifts the medal layout once. Awake wires the icon and champion buttons to a
 * debounced handler; outside server mode, that handler fetches the club's details and opens a
 * share board. The record button opens a record board. The flags islocal and isServer_, and the
 * row data stored by load, carry over to later clicks and later load calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrossCupRankInfo : CCMaskBehaviour {
    [SerializeField]
    protected Text RankNumTxt;//順位
    [SerializeField]
    protected Transform clubBorderTrans;//勛章
    [SerializeField]
    protected GameObject clubBorder;
    [SerializeField]
    protected Text ClubName;//名字
    [SerializeField]
    protected Text league;//联赛
    [SerializeField]
    protected Text integral;//积分
    [SerializeField]
    protected Button IconBtn;
    [SerializeField]
    protected Image IconBg;
    [SerializeField]
    protected Image[] Img;
    [SerializeField]
    protected Sprite[] nameBg;
    [SerializeField]
    protected Text timeTxt;//冠军次数
    [SerializeField]
    protected Text servername;//服名
    [SerializeField]
    protected Button champion;//Top8
    [SerializeField]
    private RectTransform reward;
    [SerializeField]
    private Button recordBtn_;

    [SerializeField]
    protected GameObject star_; 

    [SerializeField]
    protected Image namebgImg;
    protected RankWorldListInfo rankWorldListInfo_;
    RankWorldItem rankWorldItem_;
    /// <summary>
    /// Cleared by the self or champion styling or by the first shift in setlocalpostion, so the
    /// 4-unit layout shift happens at most once per row and never on a row whose first load was
    /// self or champion.
    /// </summary>
    private bool islocal = true;
    void Awake()

    {
        IconBtn.onClick.AddListener(showEnemyInfoClick);
        recordBtn_.onClick.AddListener(showRecordClick);
        champion.onClick.AddListener(showEnemyInfoClick);
        recordBtn_.gameObject.SetActive(false);
        servername.gameObject.SetActive(false);
        namebgImg.gameObject.SetActive(false);
        isServer_ = false;
        // Starting half a second in the past lets the first click pass the 0.5-second debounce in
        // showEnemyInfoClick even at Time.time 0.
        time_ = -0.5f;
    }
    private void showRecordClick()
    {
        CMM.current.ui.show<RankWordRecordBoard>();
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    public void load(RankWorldListInfo clud, bool isSelf = false, bool isChampion = false, bool isServer = false)
    {
        // Reset widgets that a previous load may have changed before this row's style is applied.
        for (int i = 0, m = Img.Length; i < m; i++)
        {
            Img[i].gameObject.SetActive(false);
        }
        RankNumTxt.gameObject.SetActive(true);
        namebgImg.gameObject.SetActive(false);
        ClubName.fontSize = 20;
        recordBtn_.gameObject.SetActive(false);
        // Default background, replaced below for self rows and for the player's own server row.
        IconBg.sprite = nameBg[3];
        reward.gameObject.SetActive(true);
        // Self takes precedence: when isSelf and isChampion are both true only the self branch
        // runs, and either branch clears islocal so setlocalpostion leaves the row unshifted.
        if (isSelf)
        {
            IconBg.sprite = nameBg[1];
            recordBtn_.gameObject.SetActive(true);
            reward.gameObject.SetActive(false);
            servername.gameObject.SetActive(true);
            servername.text = clud.servername;
            islocal = false;
        }
        else if (isChampion)
        {
            RankNumTxt.gameObject.SetActive(false);
            servername.gameObject.SetActive(false);
            IconBg.color = new Color(0, 0, 0, 0);
            champion.gameObject.SetActive(true);
            namebgImg.gameObject.SetActive(false);
            islocal = false;  
        }

        isServer_ = isServer;
        if(isServer)
        {
            IconBg.sprite = nameBg[3];
            namebgImg.gameObject.SetActive(false);
            // Both club id and area id must match, so a club with the same id in another area
            // keeps the plain background.
            if (clud.clubId == GM.current.playerClub.id && clud.areaId == CMM.current.user.areaId)
            {
                IconBg.sprite = nameBg[4];
            }

            servername.gameObject.SetActive(true);
            servername.text = clud.servername;
        }

        // Ranks 1 to 3 swap the number for the medal Img[rank - 1] and, outside server mode, the
        // name background nameBg[4 + rank]; rank 2 gives Img[1] and nameBg[6], and rank 3 needs
        // nameBg[7], so nameBg must hold at least eight sprites.
        if (clud.rank > 0 && clud.rank < 4 && !isChampion)
        {
            Img[clud.rank - 1].gameObject.SetActive(true);
            RankNumTxt.gameObject.SetActive(false);
            if(!isServer)
            {
                namebgImg.gameObject.SetActive(true);
                namebgImg.sprite = nameBg[4 + clud.rank];
                ClubName.fontSize = 14;
            }
        }
		
        rankWorldListInfo_ = clud;
        ClubName.text = clud.name;//名字
        RankNumTxt.text = clud.rank.ToString();//順位
        integral.text = clud.atAll.ToString();//積分
        timeTxt.text = clud.champion.ToString();//冠军次数
        // Border ids are offset by 25 before grading: borderId 27 gives index 2 and the text C,
        // while any index outside 0 to 5 falls back to E.
        league.text = leagueLevel(clud.borderId - 25);//联赛
		//勋章
		UIExtend.CCRemoveAllChildren (clubBorderTrans );
        // Old border instances are removed first so repeated loads leave one border; the prefab
        // path comes from the border, club and area ids, and SetParent with false keeps the
        // prefab's local layout under the holder.
        GameObject a = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(clud.borderId, clud.clubId, clud.areaId));
        clubBorder = Instantiate <GameObject >(a);
		clubBorder.transform.SetParent(clubBorderTrans.transform,false);
        BorderAvter borderAvter = clubBorder.GetComponent<BorderAvter>();
        borderAvter.load(clud.badgeId, MatchType.None, false ,true ,true);
        // Server mode passes the row's area id; otherwise -99 is passed in its place.
        if (isServer)
        { 
            borderAvter.loadWorldRank(clud.clubId , clud.areaId);
        }
        else
        {
            borderAvter.loadWorldRank(clud.clubId , -99);
        }

        borderAvter.changImg(0.65f, 1.2f);
        ////创建奖励
        UIExtend.CCRemoveAllChildren(reward );
        
        // Reward icons are rebuilt on each load, and a null or empty list leaves the area empty;
        // each reward's type, id and number go through Convert.ToInt32 into an ItemGroupItem,
        // shown by a CupMatchBoardItem looked up by type name under the reward container.
        if (clud.rewards != null && clud.rewards.Length  > 0 )
        {
            for (int i = 0,m = clud.rewards.Length ; i < m; i++)
            {
                rankWorldItem_ = clud.rewards[i];
                ItemGroupItem itemGroupItem_ = new ItemGroupItem();
                itemGroupItem_.type = (ClassType)Convert.ToInt32(rankWorldItem_.type);
                itemGroupItem_.id = Convert.ToInt32(rankWorldItem_.id);
                itemGroupItem_.number = Convert.ToInt32(rankWorldItem_.number);
                (CMM.current.ui.show(Type.GetType("CupMatchBoardItem"), reward) as DisplayItem).loadData(itemGroupItem_);
            }
        }
        setlocalpostion();

        // The star compares only the club id, not the area id.
        star_.SetActive(clud.clubId == GM.current.playerClub.id);
    }



    /// <summary>
    /// Moves the three medal images and the border holder 4 units right along x, keeping y and z,
    /// then clears islocal so later loads add no further offset.
    /// </summary>
    private void setlocalpostion()
    {
        if (islocal)
        {
            islocal = false;
            Img[0].transform.localPosition = new Vector3(Img[0].transform.localPosition.x + 4f, Img[0].transform.localPosition.y, Img[0].transform.localPosition.z);
            Img[1].transform.localPosition = new Vector3(Img[1].transform.localPosition.x + 4f, Img[1].transform.localPosition.y, Img[1].transform.localPosition.z);
            Img[2].transform.localPosition = new Vector3(Img[2].transform.localPosition.x + 4f, Img[2].transform.localPosition.y, Img[2].transform.localPosition.z);
            clubBorderTrans.transform.localPosition = new Vector3(clubBorderTrans.transform.localPosition.x + 4f, clubBorderTrans.transform.localPosition.y, clubBorderTrans.transform.localPosition.z);
        }
       
    }


    string leagueLevel(int levelIndex)//联盟等级
    {
        // Maps 0 to 5 onto E, D, C, B, A and S; every other value, negatives included, returns the
        // initial E.
        string str = "E";
        if (levelIndex == 0)
        {
            str = "E";
        }
        if (levelIndex == 1)
        {
            str = "D";
        }
        if (levelIndex == 2)
        {
            str = "C";
        }
        if (levelIndex == 3)
        {
            str = "B";
        }
        if (levelIndex == 4)
        {
            str = "A";
        }
        if (levelIndex == 5)
        {
            str = "S";
        }
        return str;
    }
    private float time_;
    private void showEnemyInfoClick()
    {

        // Taps within 0.5 seconds of the last accepted one are ignored; for example, taps at 3.0
        // and 3.3 open the details only once.
        if (Time.time - time_ < 0.5f)
        {
            return;
        }
        time_ = Time.time;

        // Server-mode rows accept the tap but never fetch club details.
        if (!isServer_)
        {
            StartCoroutine(OnEnemyInfoClick());
        }
    }

    private bool isServer_;
    /// <summary>
    /// Requests the club by the stored row's club id and stops silently on a server error. It then
    /// builds an ArenaClub from the row's name, border and badge plus the response's attributes,
    /// cards and lineups, and passes it to the share board.
    /// </summary>
    IEnumerator OnEnemyInfoClick()
    {

        var clubRequest = new GetSocietyClubInfoByIdWrapper();

        clubRequest.societyClubId = rankWorldListInfo_.clubId;

        yield return StartCoroutine(clubRequest.sync());

        if (clubRequest.hasServerError)
            yield break;

        clubRequest.syncToMemory();
        ArenaClub arenaClub  = new ArenaClub();
            arenaClub.id = rankWorldListInfo_.clubId;
            arenaClub.borderId = rankWorldListInfo_.borderId;
            arenaClub.clubName = rankWorldListInfo_.name;
            arenaClub.badgeId = rankWorldListInfo_.badgeId;         
        arenaClub.commonAttribute = clubRequest.commonAttribute;
        arenaClub.tmpTotalCardList = clubRequest.tmpTotalCardList;
        arenaClub.lineup = clubRequest.lineup;
        arenaClub.lineupGuest = clubRequest.lineupGuest;
        arenaClub.lineupGuestCards = clubRequest.lineupGuestCards;
        arenaClub.lineupCards = clubRequest.lineupCards;
        // The area comes from the current user, not from the row.
        arenaClub.clubAreaId = CMM.current.user.areaId;
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ShareBoard>().loadData(arenaClub, clubRequest.lineupCards);
    }
}
