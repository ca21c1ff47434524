/*
 * Shows the guild world boss event panel and starts a challenge from it. IEloadData fetches the
 * event from the server and stores its info, end and server times, energy cost and state. It
 * starts a countdown that calls loadData again when it expires, then loadDatas redraws the panel
 * from those stored fields. loadDatas picks the boss team for the event's country type and the
 * highest reached goal buff, and writes that buff into the player club. RankClick uses the same
 * state, energy cost and remaining count to show a message, the energy board or a confirm dialog,
 * and confirming runs OnChallegeClick.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GuildWorldBossMatchInfo : CCMaskBehaviour {

	[SerializeField]
	protected Text boosBuff_;
	[SerializeField]
	protected Transform clubBorderTrans;
	[SerializeField]
	protected GameObject clubBorder;
	[SerializeField]
	protected Text boosName_;
	[SerializeField]
	protected Text boosCombat_;
	[SerializeField]
	protected Text clubScore_;
	[SerializeField]
	protected Text guildScore_;
	[SerializeField]
    protected GameObject selfBuff_;
	[SerializeField]
	protected Text selfBuffTxt_;
	[SerializeField]
	protected GameObject notStart_;
	[SerializeField]
	protected GameObject start_;
	[SerializeField]
	protected Button rankBtn_;
	[SerializeField]
	protected Text rankNum_;
	[SerializeField]
	protected Text time;
	[SerializeField]
	protected Button iconBtn_;

	[SerializeField]
	protected Text winExp_;
	[SerializeField]
	protected Text loseExp_;
	[SerializeField]
	protected Text pinExp_;
	[SerializeField]
	protected Image countryImg;
	[SerializeField]
	protected Image bgImg_;
	[SerializeField]
	protected Sprite[] bgSprite_;
	[SerializeField]
	protected Image iconImg_;

	private GuildWorldBossInfo info_;
	private System.DateTime endTime;
	private System.DateTime servertime;
	private int countDowntime;
	private WorldBossBuff[] bossBuffs;
	private int worldBossEnergy_;
	private GoldenAwardsTeam[] goldenAwardsTeams_;
	private GoldenAwardsTeam goldenInfo_;

	//0：未开赛 1：开战 2：结束.
	private int state_;

	[SerializeField]
	protected GameObject shop_;
	/// <summary>
	/// Set while a challenge request is pending so OnChallegeClick ignores repeated confirmations;
	/// cleared on server error or when the request finishes.
	/// </summary>
	private bool b_isClicked;

	void Awake(){
		// Buff goals are loaded once here; loadDatas filters them by the guild score on each
		// redraw.
		bossBuffs=CCEntityFactory.createBySource<WorldBossBuff>("Data/Tables/WorldBossBuff");
		// Integer division groups club levels by tens, so level 37 reads GoldenAwardsTeam3;
		// IEloadData repeats this lookup if it returned null.
		string key="GoldenAwardsTeam"+(GM.current.playerClub.level/10);
		goldenAwardsTeams_=CCEntityFactory.createByName<GoldenAwardsTeam>(key);
		rankBtn_.onClick.AddListener(RankClick);
	}

	public void loadData(){
		StartCoroutine(IEloadData());
	}

	public IEnumerator IEloadData(){
		if (goldenAwardsTeams_ == null) {
			string key="GoldenAwardsTeam"+(GM.current.playerClub.level/10);
			goldenAwardsTeams_=CCEntityFactory.createByName<GoldenAwardsTeam>(key);
		}
		GetSocietyWorldBossWrapper wrapper = new GetSocietyWorldBossWrapper();
		yield return StartCoroutine(wrapper.sync());
		// On a server error the panel keeps what it showed before and no countdown is restarted.
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory();
		info_ = wrapper.info;
		endTime=wrapper.endTime;
		servertime=wrapper.serverCurrentTime;
		worldBossEnergy_=wrapper.worldBossEnergy;
		state_=wrapper.state;
		// A countdown runs only in state 0 or 1 while the end is still ahead of server time; its
		// expiry calls loadData, which fetches everything again.
		if(wrapper.state<2 && endTime>servertime){
			System.TimeSpan sp=endTime-servertime;
			// The cast truncates, so an end 90.7 seconds ahead gives 90.
			countDowntime=(int)sp.TotalSeconds;
			string timestrig = "";
			if (wrapper.state == 0)
			{
				timestrig = "比赛开始倒计时：";
			}
			else if (wrapper.state == 1)
			{
				timestrig = "比赛结束倒计时：";
            }
			CountDown(time, timestrig, countDowntime, param=>
			{
				loadData();

			});
		}else{
			time.text="比赛已结束";
		}
		// Runs whether or not a countdown started, so an ended event is still drawn.
		loadDatas();
	}

	private void loadDatas(){
		notStart_.gameObject.SetActive(state_==0);

		start_.gameObject.SetActive(state_>0);
		// Removes the previous border, since each redraw in a started state instantiates a new one
		// under clubBorderTrans.
		UIExtend.CCRemoveAllChildren(clubBorderTrans.transform);
		// Rewards scale the energy cost by 3, 1.5 and 2; a cost of 10 shows 30, 15 and 20.
		winExp_.text=(worldBossEnergy_*3).ToString();
		loseExp_.text=(worldBossEnergy_*1.5f).ToString();
		pinExp_.text=(worldBossEnergy_*2).ToString();
		if(state_>0){
			// The boss team is the entry whose typeId matches the event's country type; the lines
			// below read it directly.
			goldenInfo_=goldenAwardsTeams_.FirstOrDefault(a=>a.typeId==info_.countryType);
			// bossBuffNumber is a fraction, so 0.15 is shown as 15; this text is replaced if a
			// goal buff is reached.
			boosBuff_.text=string.Format("BOSS<color=yellow>{0}</color>提升<color=yellow>{1}</color>%",GetBuffName(info_.buffName),info_.bossBuffNumber*100f);
			boosCombat_.text=goldenInfo_.strength.ToString();

			boosName_.text=goldenInfo_.name;


			string resName="Prefabs/Border/"+30;
			// Among buffs whose goal is met by the guild score, the one with the highest id is
			// used.
			var reachedBuffs=bossBuffs.Where(a=>a.goalNumber<=info_.guildScore).OrderByDescending(a=>a.id).ToArray();
			if (reachedBuffs.Length != 0)
			{   
				// Example: strength 1000 with allBuffNumber 20 shows 1200(+20%).
				boosCombat_.text = string.Format("{0}<color=green>(+{1}%)</color>", goldenInfo_.strength * (1 + (reachedBuffs[0].allBuffNumber * 0.01f)),reachedBuffs[0].allBuffNumber);
				// Set to null in the other branch, so the player club holds the buff matching the
				// score last drawn.
				GM.current.playerClub.worldBossAllBuff = reachedBuffs[0];
				if(reachedBuffs[0].goalMultiple>1){
					boosBuff_.text = string.Format("进球数达<color=yellow>{0}</color>球，BOSS战力提升<color=yellow>{1}</color>%,公会积分翻<color=yellow>{2}</color>倍",reachedBuffs[0].goalNumber, reachedBuffs[0].allBuffNumber,reachedBuffs[0].goalMultiple);
				}else{
					boosBuff_.text = string.Format("进球数达<color=yellow>{0}</color>球，BOSS战力提升<color=yellow>{1}</color>%",reachedBuffs[0].goalNumber, reachedBuffs[0].allBuffNumber);
				}
				resName="Prefabs/Border/"+reachedBuffs[0].borderId;
				// goalMultiple also selects the background, so every multiple in the table must
				// index into bgSprite_.
				bgImg_.sprite=bgSprite_[reachedBuffs[0].goalMultiple];
			}else{
				bgImg_.sprite=bgSprite_[0];
				GM.current.playerClub.worldBossAllBuff=null;
			}

			GameObject borderPrefab=ZalsaRexManager.loadAsset<GameObject>(resName);
			clubBorder=Instantiate(borderPrefab);
			clubBorder.transform.SetParent(clubBorderTrans.transform,false);
			BorderAvter avter=clubBorder.GetComponent<BorderAvter>();
			// Avatar and icon ids are the boss team's resId offset by 1000 and 2000.
			avter.load((goldenInfo_.resId + 1000), MatchType.GuildWorldBoss, false, false, true);
			avter.changImg(0.9f,1.2f);
			iconImg_.sprite=CMM.current.ui.createSprite<CardCountry>(goldenInfo_.resId+2000);
			guildScore_.text=info_.guildScore.ToString();
			clubScore_.text=info_.clubScore.ToString();
			// The self buff appears only after at least one loss; failNumber fills both the level
			// and the loss count.
			selfBuff_.SetActive(info_.failNumber>0);
			if(info_.failNumber>0){
				selfBuffTxt_.text = string.Format("斗志昂扬LV{0}：失败{0}次提升{1}%战力", info_.failNumber, GM.current.playerClub.worldBossSelfNumber*100f);
			}

			rankNum_.text = string.Format("{0}/{1}", info_.number, info_.totalNumber);

			// With number below 1 the shop replaces the count, and RankClick offers the diamond
			// entry instead.
			if (info_.number < 1)
			{
				shop_.gameObject.SetActive(true);
				rankNum_.gameObject.SetActive(false);
			}
			else {
				shop_.gameObject.SetActive(false);
				rankNum_.gameObject.SetActive(true);
			}
		}else{
			// Before the start only placeholders are drawn and no border is created.
			boosBuff_.text="";
			boosName_.text="";
			boosCombat_.text="";
			clubScore_.text="0";
			guildScore_.text="0";
			selfBuff_.SetActive(false);
			bgImg_.sprite=bgSprite_[0];
			shop_.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Maps a buff key to its display name; an unknown key gives an empty string.
	/// </summary>
	private string GetBuffName(string name){
		if(name=="energy"){
			return "体力";
		}else if(name=="header"){
			return "头球";
		}else if(name=="shoot"){
			return "射术";
		}else if(name=="passBall"){
			return "传球";
		}else if(name=="dribbling"){
			return "盘带";
		}else if(name=="spot"){
			return "拦截";
		}else if(name=="compete"){
			return "对抗";
		}else if(name=="tackle"){
			return "抢断";
		}

		return "";
	}

	private void RankClick()
	{
		// Checks run in order: not started, ended, energy shortage, then the diamond or the energy
		// entry.
		if (state_ == 0)
		{
			CMM.current.ui.showSingletonMessage("比赛未开始", 1.5f);
			return;
		}
		if (state_ == 2) {
			CMM.current.ui.showSingletonMessage("比赛已结束", 1.5f);
			return;
		}
		//先检查体力
		if (GM.current.playerClub.energy < worldBossEnergy_&&info_.number>0)
		{
			// The energy board opens only when energy is short and entries remain; with none left
			// the diamond path skips the energy check.
			CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.show<EnergyExchangeBoard>();
			return;
		}
		// With no entries left a 50 diamond entry is offered, and the diamond balance is checked
		// only after confirmation.
		if (info_.number < 1)
		{
			CMM.current.ui.show<ConfirmBoard>(
				"Prefabs/UI/DynamicReading/",
				string.Format("是否消耗50钻石，不消耗体力，进行比赛？"),
				""
			).OnConfirm = () =>
			{
				if (50 > GM.current.playerClub.diamond)
				{
					CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
					return;
				}
				StartCoroutine(OnChallegeClick());
			};
			return;
		}
		CMM.current.ui.show<ConfirmBoard>(
			"Prefabs/UI/DynamicReading/",
			string.Format("是否消耗{0}体力进行比赛？", worldBossEnergy_),
			""
		).OnConfirm = () =>
		{
			StartCoroutine(OnChallegeClick());
		};
	}

	protected IEnumerator OnChallegeClick()
	{
		// Stops a second confirmation from starting another request while one is pending.
		if (b_isClicked)
		{
			yield break;
		}
		b_isClicked = true;
		GM.current.playerClub.worldBossTeam = goldenInfo_;
		LaunchWorldBossChallenge wrapper = new LaunchWorldBossChallenge();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			b_isClicked = false;
			yield break;
		}
		wrapper.syncToMemory();
		// The NPC lineup table uses the same level-by-tens key as the boss team table.
		string key = "NPCTeamGoldenAwards" + (GM.current.playerClub.level / 10);
		NPCTeamGoldenAwards npc=CCEntityFactory.createByName<NPCTeamGoldenAwards>(goldenInfo_.teamId,key);
		CardJersey jersey=CCEntityFactory.create<CardJersey>(npc.jerseyId);
		// Describes the boss as the opponent: name from the boss team, badge from the NPC jersey,
		// border 1, no cards and the NPC entry as lineup.
		TeamDataInfo teamInfo=new TeamDataInfo();
		teamInfo.clubName=goldenInfo_.name;
		teamInfo.badgeId=jersey.badgeId;
		teamInfo.borderId=1;
		teamInfo.jerseyId=npc.jerseyId;
		teamInfo.coachId=npc.coachId;
		teamInfo.matchType=MatchType.GuildWorldBoss;
		teamInfo.cards=null;
		teamInfo.lineup=npc;
		StartCoroutine(LoadTeamData(teamInfo));

		// These run right after LoadTeamData is started, not after it finishes.
		GM.current.resetLastShowBoard();
		GM.current.lastShowBoard = "GuildInfoBoard";
		GM.current.playerClub.isWorldBoss = true;
		b_isClicked = false;
	}
}
