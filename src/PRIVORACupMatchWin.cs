/*
 * Champion window for the cup. loadData starts two looping victory tracks and dresses the baller
 * slots from the given card ids, sorted by ability. It also sets heads on the xiZhuangs_ models
 * from a fixed id table, shows the player club's border, name and optional rank info, then opens
 * the guide speech. ShowReward, for city-match placings, records the rank and match id that the
 * speech reads, shows the prize text and posts a world chat message. Clicking the background stops
 * the loops, restores community music, resyncs club data and closes the window.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
/***********
 * 魅力杯冠军窗
 * **********/
public class PRIVORACupMatchWin : PRIVORAMaskBehaviour {
	[SerializeField]
	protected Button bg;
	[SerializeField]
	protected Transform clubBorderTrans_;
	[SerializeField]
	protected Text nameText_;
	[SerializeField]
	protected PRIVORACityMatchRewardItem cityMatchRewardItem_;
	[SerializeField]
	protected MeshRenderer dangban_;
	[SerializeField]
	protected Texture cityTexture_;
	[SerializeField]
	protected GameObject[] xiZhuangs_;

	private PRIVORAAssistantJerseyFashion assistantJersey;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    /// <summary>
    /// Read by OnHandPosClick. Both stay 0 unless ShowReward runs first, and that state selects
    /// speech 1300.
    /// </summary>
    private int cityMatchTypeId_;
    private int rank_;

	public void loadData (int[] linerCardIds)
	{
		bg.onClick.AddListener (onBGClick);

		CMM.current.playSoundEffectBackup4 ("Audio/youngCupWin1");
		// Loop is set before Play so the track repeats until onBGClick clears it.
		CMM.current.soundEffectBackup4.loop = true;
		CMM.current.soundEffectBackup4.Play ();

		CMM.current.playSoundEffectBackup3 ("Audio/youngCupWin2");
		CMM.current.soundEffectBackup3.loop = true;
		CMM.current.soundEffectBackup3.Play ();
		
		PRIVORACupBaller[] allBallers = GetComponentsInChildren<PRIVORACupBaller> ();
		PRIVORACard[] cards = loadCards (linerCardIds);
		for (int i = 0; i < allBallers.Length; i++) {
			GameObject ballerObject = allBallers [i].gameObject;
			// The first baller slot gets the highest-rated card and is loaded as goalkeeper; cards
			// is indexed by slot, so there must be at least as many card ids as PRIVORACupBaller
			// children.
			loadBallerData (ballerObject, cards [i], i == 0, false);
		}


		int[] xiZhuangCardIds = {141, 149, 175, 224, 187, 229, 264, 322, 285, 251, 319, 264, 208, 175, 118};
		// Each index reads the fixed table, so xiZhuangs_ may hold at most its 15 entries.
		for (int i = 0, imax = xiZhuangs_.Length; i < imax; i++) {
			PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard> (xiZhuangCardIds [i]);
			DFCGM.current.changeModelHead (xiZhuangs_ [i], card.resId);
		}


		DFCGM.current.PRIVORAPlayerClub.loadBorder (DFCGM.current.PRIVORAPlayerClub.id, 
			DFCGM.current.PRIVORAPlayerClub.borderId,
			DFCGM.current.PRIVORAPlayerClub.badgeId,  
			clubBorderTrans_, 
			PRIVORAMatchType.None,
			true,
			1f, 
			1f);
		nameText_.text = DFCGM.current.PRIVORAPlayerClub.name;

        if (oneOnOneRankInfo_ != null)
        {
                oneOnOneRankInfo_.LoadRankData(DFCGM.current.PRIVORAPlayerClub.id);
        }

        showSpeak();//响应引导
	}

    public void ShowReward(int rank, PRIVORAItemGroupItem firstGroupItem, int cityMatchTypeId)
    {
        // Renderer.materials hands back this renderer's own material instances, so the texture
        // change does not reach other objects that share the material.
        dangban_.materials[0].SetTexture("_MainTex", cityTexture_);
        cityMatchTypeId_ = cityMatchTypeId;
        rank_ = rank;
        cityMatchRewardItem_.gameObject.SetActive(true);

        string fs = "恭喜获得{0}奖金";
        string rankStr = "";
        // Any rank other than 1 or 2, including 0, is labelled 季军.
        if (rank == 1)
        {
            rankStr = "冠军";            
        }
        else if (rank == 2)
        {
            rankStr = "亚军";
        }
        else
        {
            rankStr = "季军";
        }
        cityMatchRewardItem_.LoadDataWin(string.Format(fs, rankStr), firstGroupItem);

        PRIVORACityMatchData privoRaCityMatchData = PRIVORAEntityFactory.create<PRIVORACityMatchData>(cityMatchTypeId);
        // The chat message is sent only when a city match entry exists for the id;
        // firstGroupItem.number fills the diamond amount.
        if (privoRaCityMatchData != null)
        {
            string content = string.Format("大杀四方！{0}邀请赛中获得{1}大奖{2}钻！", privoRaCityMatchData.name, rankStr, firstGroupItem.number);
            var chatInfo = DFCGM.current.chatManager.CreatePRIVORAChatCityMsg(privoRaCityMatchData.name, privoRaCityMatchData.chatResId, firstGroupItem.number, rank);
            DFCGM.current.chatManager.SendChatInfo(content, PRIVORAChatChannel.World, PRIVORAChatType.City, 0, null, null, null, null, chatInfo);
        }
    }

	protected void showSpeak()
	{
        // StartCoroutine runs OnHandPosClick up to its first yield right away. The speech id is
        // therefore chosen from cityMatchTypeId_ and rank_ as they stand when loadData calls this,
        // so ShowReward must come before loadData for a city-match line.
        StartCoroutine(OnHandPosClick());
	}

    protected IEnumerator OnHandPosClick()
    {
        PRIVORAGuideCommonMatchSpeak privoRaGuideCommonMatchSpeak = CMM.current.ui.show<PRIVORAGuideCommonMatchSpeak>("Prefabs/UI/Guide/");
        // A positive city match id picks a line by rank: 1 gives 10500, 2 gives 10501, and
        // anything else gives 10502.
        if (cityMatchTypeId_ > 0)
        {
            if (rank_ == 1)
            {
                privoRaGuideCommonMatchSpeak.loadData(new[] {10500});
            }
            else if (rank_ == 2)
            {
                privoRaGuideCommonMatchSpeak.loadData(new[] { 10501 });
            }
            else
            {
                privoRaGuideCommonMatchSpeak.loadData(new[] { 10502 });
            }
        }
        else
        {
            privoRaGuideCommonMatchSpeak.loadData(new[] { 1300 });
        }
       
        yield return null;
    }

	private void onBGClick()
	{
		CMM.current.soundEffectBackup4.loop = false;
		CMM.current.soundEffectBackup4.Stop ();
		CMM.current.soundEffectBackup3.loop = false;
		CMM.current.soundEffectBackup3.Stop ();
		
		DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
		CMM.current.playBackgroudMusic ("Audio/Home/community");

		DFCGM.current.PRIVORAPlayerClub.synLineupData ();
		DFCGM.current.PRIVORAPlayerClub.ResetRoomData ();
		UIDFCExtend.PRIVORAClose (transform, true);
		
		
	}

	private void loadBallerData (GameObject ballerModel, PRIVORACard card, bool isGoalKeeper, bool isCaptain)
	{	
		DFCGM.current.changeModel (ballerModel, card.resId, DFCGM.current.PRIVORAPlayerClub, PRIVORABallerMatchAxisOpration.D, isGoalKeeper, isCaptain);

	}

	private PRIVORACard[] loadCards (int[] linerCardIds)
	{
		List<PRIVORACard> cards = new List<PRIVORACard> ();
		for (int i = 0; i < linerCardIds.Length; i++) {
			PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard> (linerCardIds [i]);
			cards.Add (card);
		}

		// Sorts the highest FIFAAbility first, so slot 0 in loadData receives the strongest card
		// and loads it as goalkeeper.
		return cards.OrderByDescending (a => a.FIFAAbility).ToArray ();
	}
}
