/*
 * Drives a three-reel slot board. On start it loads the team table for the club's level band and
 * syncs the board state with the server. It then either restores a pending result or waits for the
 * lever, and finally builds three shuffled reels. Pulling the lever runs refreshIsFinishState,
 * which either starts showRate and then doRoll, or offers to buy more attempts through
 * OnAddTimesClick, which pulls the lever again. doRoll spins the reels, stops them on the server's
 * indices one, two and three, and marks matching slots with effects and plus badges. The isRoll
 * flag blocks the enter-lineup buttons and the shop while a roll runs; those buttons pass the
 * stored indices and match counts to GoldenAwardsMatchBoard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine.UI;
using UnityEngine;
using GFDataCenter;

public class GoldenAwardsBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Button buttonOnSpin_;

	[SerializeField]
	protected Button hadClickButtonOnSpin_;

	[SerializeField]
	protected Button buttonRule_;

	[SerializeField]
	protected Text remainCounter_;

	[SerializeField]
	protected Button enterLineupButton1_;

	[SerializeField]
	protected Button enterLineupButton2_;

	[SerializeField]
	protected Button enterLineupButton3_;

	[SerializeField]
	protected Button notSpinEnterLineupButton1_;

	[SerializeField]
	protected Button notSpinEnterLineupButton2_;

	[SerializeField]
	protected Button notSpinEnterLineupButton3_;

	[SerializeField]
    protected GameObject buttonFx1_;

	[SerializeField]
    protected GameObject buttonFx2_;

	[SerializeField]
    protected GameObject buttonFx3_;

	[SerializeField]
	protected Text levelText_;

	[SerializeField]
	protected Text tipText_;

	[SerializeField]
	protected RectTransform itemsContent_;

	[SerializeField]
	protected RectTransform baseContent1_;

	[SerializeField]
	protected RectTransform baseContent2_;

	[SerializeField]
	protected RectTransform baseContent3_;

	[SerializeField]
	protected SlotItem slotItem1_;

	[SerializeField]
	protected SlotItem slotItem2_;

	[SerializeField]
	protected SlotItem slotItem3_;

	[SerializeField]
	protected GameObject slotItemFx1_;

	[SerializeField]
	protected GameObject slotItemFx2_;

	[SerializeField]
	protected GameObject slotItemFx3_;

	[SerializeField]
	protected GuideBoard805Close buttonBack_;

	/// <summary>
	/// Badge images for slot 1; ShowPlus turns on at most one entry, chosen from the slot's match
	/// count and golden-pig flag.
	/// </summary>
	[SerializeField]
    protected UnityEngine.UI.Image[] plusImage1_;

    [SerializeField]
    protected UnityEngine.UI.Image[] plusImage2_;

    [SerializeField]
    protected UnityEngine.UI.Image[] plusImage3_;

    /// <summary>
    /// Background effect, switched on when the board starts and off when the rules or a match board
    /// is opened.
    /// </summary>
    [SerializeField]
    protected GameObject backFx;

    [SerializeField]
    protected Text progressText_;

    [SerializeField]
    protected GameObject remainImage_;

	[SerializeField]
	protected Button shopButton_;

	[SerializeField]
	protected Button leftTipsButton_;

	[SerializeField]
	protected GameObject DoubleObject_;

    /// <summary>
    /// Reel count used by initArena and doRoll; initArena's switch only maps indices 0 to 2 to a
    /// base content, and the per-slot fields come in threes.
    /// </summary>
    private int totalLine = 3;

    private  Transform[] lines;

    public SlotData[] items;

    private List<SlotLine> slotLines;

    /// <summary>
    /// Effect pattern code read by OnOrOffBackFx: 0 none, 1 all three slots, 2 slots one and two, 3
    /// slots one and three, 4 slots two and three.
    /// </summary>
    public int FXCount;

    /// <summary>
    /// When false, OnOrOffBackFx turns every slot effect off whatever FXCount holds.
    /// </summary>
    public bool isOpen;

    private List<int> _list;

    private GoldenAwardsTeam[] goldenAwardsTeams_;

    private GoldenAwardsTeam[] lineupGoldenAwardsTeams_;

    /// <summary>
    /// True while no roll is running; showRate clears it before starting doRoll, and doRoll sets it
    /// back at its end or on a server error, so a second lever pull cannot start a parallel roll.
    /// </summary>
    private bool isRoll = true;

    private int clubLevel;

    private int countryTotalNum;

    /// <summary>
    /// Size of the match slot 1 belongs to: 1 alone, 2 in a pair, 3 in a triple; passed to ShowPlus
    /// and to the match board.
    /// </summary>
    private int sameCountryCount1 = 1;

    private int sameCountryCount2 = 1;

    private int sameCountryCount3 = 1;

    /// <summary>
    /// Zero-based team indices for the three slots as sent by the server; a team is found by typeId
    /// equal to index plus one.
    /// </summary>
    private int one,two,three;

    private GoldenAwardsWrapper goldenAwardsWrapper_;

    private StartGoldenMatchWrapper startGoldenMatchWrapper_;

	/// <summary>
	/// Turns on the badge at index sameCountryNum - 2 for a normal team, or sameCountryNum - 1 for
	/// a golden-pig team, and hides the others. Example: a normal team in a triple (3) shows badge
	/// 1, a lone normal team (1) maps to -1 and shows none, while a lone golden-pig team shows
	/// badge 0, like a pair.
	/// </summary>
	public void ShowPlus(Image[] plusImage,int isGoldenPig,int sameCountryNum){

        if(isGoldenPig==0){
            for(int i=0;i<plusImage.Length;i++){
                if (sameCountryNum - 2 == i)
                {
                    plusImage[i].gameObject.SetActive(true);
                }
                else
                {
                    plusImage[i].gameObject.SetActive(false);
                }
            }
        }else{
            for(int i=0;i<plusImage.Length;i++){
                if (sameCountryNum - 1 == i)
                {
                    plusImage[i].gameObject.SetActive(true);
                }
                else
                {
                    plusImage[i].gameObject.SetActive(false);
                }
            }
        }

	}

    /// <summary>
    /// Hides every badge on all three slots, used before any result is known.
    /// </summary>
    public  void HidePlus(){
        for (var i = 0; i < plusImage1_.Length; i++)
        {
            plusImage1_[i].gameObject.SetActive(false);
        }
        for (var j = 0; j < plusImage2_.Length; j++)
        {
            plusImage2_[j].gameObject.SetActive(false);
        }
        for (var k = 0; k < plusImage3_.Length; k++)
        {
            plusImage3_[k].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unity runs this as a coroutine once; all listeners are added before the first server wait,
    /// so buttons respond even if the sync later fails.
    /// </summary>
    IEnumerator Start ()
	{
		DoubleObject_.SetActive (CCGlobalVariable.notifyDoubleGoldenAwards);
		// Replays whatever FXCount and isOpen currently hold, before the server state below
		// recomputes them.
		OnOrOffBackFx (true, isOpen, FXCount);

        //音乐
        buttonBack_.loadData(CMM.current.oldBackgroundMusicName);
        CMM.current.playBackgroudMusic ("Audio/goldenAwardsBGMusic");
        CMM.current.backgroudMusic.loop = true;

        //新手引导
        if (GM.current.playerClub.isHuangJinSaiFirstEnter())
        {
            var guide = CMM.current.ui.show<GuideCommunitySpeak>();
            guide.loadData(new int[] { 803});
        }

        slotItemFx1_.gameObject.SetActive(false);
        slotItemFx2_.gameObject.SetActive(false);
        slotItemFx3_.gameObject.SetActive(false);
        HidePlus();

        enterLineupButton1_.onClick.AddListener(enterLineupButton1_click);
        enterLineupButton2_.onClick.AddListener(enterLineupButton2_click);
        enterLineupButton3_.onClick.AddListener(enterLineupButton3_click);

        notSpinEnterLineupButton1_.onClick.AddListener(notSpinEnterLineupButton_Click);
        notSpinEnterLineupButton2_.onClick.AddListener(notSpinEnterLineupButton_Click);
        notSpinEnterLineupButton3_.onClick.AddListener(notSpinEnterLineupButton_Click);

        shopButton_.onClick.AddListener(shopButton_click);

        clubLevel = GM.current.playerClub.level;
        // Integer division picks the table by level band, e.g. club level 27 loads
        // GoldenAwardsTeam2.
        var table_name = "GoldenAwardsTeam" + clubLevel / 10;
        goldenAwardsTeams_ = CCEntityFactory.createByName<GoldenAwardsTeam>(table_name);
        // Golden-pig teams stay in the pool only while that feature is active.
        if (!CCGlobalVariable.activeGoldenPig)
        {
            goldenAwardsTeams_ = goldenAwardsTeams_.Where(a => a.isGoldenPig == 0).ToArray();
        }

        progressText_.text = GM.current.playerClub.goldenAwardsNumber.ToString();

        buttonOnSpin_.onClick.AddListener(onSpin);
        hadClickButtonOnSpin_.onClick.AddListener(hadOnSpin);
        buttonRule_.onClick.AddListener(ruleButton_click);
        leftTipsButton_.onClick.AddListener(leftTipsButton_click);

        var wrapper = new GoldenAwardsWrapper();
        yield return StartCoroutine(wrapper.sync());
        // On a server error the coroutine ends here, so the reels are never built by initArena.
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();
        goldenAwardsWrapper_ = wrapper;
        remainCounter_.text = wrapper.goldenMatchTimes.ToString();

        remainImage_.gameObject.SetActive(true);
        if (wrapper.goldenMatchTimes <= 0)
			remainImage_.gameObject.SetActive(false);

        //刷新界面状态
        if (wrapper.matchGolden.isFinish == 1 )
        {
            slotItem1_.gameObject.SetActive(false);
            slotItem2_.gameObject.SetActive(false);
            slotItem3_.gameObject.SetActive(false);
            enterLineupButton1_.gameObject.SetActive(false);
            enterLineupButton2_.gameObject.SetActive(false);
            enterLineupButton3_.gameObject.SetActive(false);
            notSpinEnterLineupButton1_.gameObject.SetActive(true);
            notSpinEnterLineupButton2_.gameObject.SetActive(true);
            notSpinEnterLineupButton3_.gameObject.SetActive(true);
            enterLineupButton1_.gameObject.GetComponent<Image>().enabled = false;
            enterLineupButton2_.gameObject.GetComponent<Image>().enabled = false;
            enterLineupButton3_.gameObject.GetComponent<Image>().enabled = false;
            buttonFx1_.gameObject.SetActive(false);
            buttonFx2_.gameObject.SetActive(false);
            buttonFx3_.gameObject.SetActive(false);
            HidePlus();
            tipText_.text = "请拉动拉杆";
            buttonOnSpin_.gameObject.SetActive(true);
            hadClickButtonOnSpin_.gameObject.SetActive(false);
        }else if(wrapper.matchGolden.isFinish == 0){
            one = wrapper.matchGolden.one;
            two = wrapper.matchGolden.two;
            three = wrapper.matchGolden.three;
            // Checks run from the widest match down, so a triple never also counts as a pair; with
            // one=4, two=7, three=4 the one==three branch gives slots one and three a count of 2
            // and FXCount 3.
            if (one == two && three == two)
            {
                CMM.current.playSoundEffect("Audio/goldenAwardsThreeSame");
                slotItemFx1_.gameObject.SetActive(true);
                slotItemFx2_.gameObject.SetActive(true);
                slotItemFx3_.gameObject.SetActive(true);

                FXCount = 1;
                isOpen = true;
                sameCountryCount1 = 3;
                sameCountryCount2 = 3;
                sameCountryCount3 = 3;
            }else if(one == two){
                CMM.current.playSoundEffect("Audio/goldenAwardsTwoSame");
                slotItemFx1_.gameObject.SetActive(true);
                slotItemFx2_.gameObject.SetActive(true);
                FXCount = 2;
                isOpen = true;
                sameCountryCount1 = 2;
                sameCountryCount2 = 2;
            }else if(one == three){
                CMM.current.playSoundEffect("Audio/goldenAwardsTwoSame");
                slotItemFx1_.gameObject.SetActive(true);
                slotItemFx3_.gameObject.SetActive(true);

                FXCount = 3;
                isOpen = true;
                sameCountryCount1 = 2;
                sameCountryCount3 = 2;
            }else if(two == three){
                CMM.current.playSoundEffect("Audio/goldenAwardsTwoSame");
                slotItemFx2_.gameObject.SetActive(true);
                slotItemFx3_.gameObject.SetActive(true);

                FXCount = 4;
                sameCountryCount2 = 2;
                sameCountryCount3 = 2;
            }
            // Indices are zero-based and typeId one-based, so index 0 matches typeId 1.
            var team1 = goldenAwardsTeams_.FirstOrDefault(a => a.typeId == one +1);
            var team2 = goldenAwardsTeams_.FirstOrDefault(a => a.typeId == two +1);
            var team3 = goldenAwardsTeams_.FirstOrDefault(a => a.typeId == three +1);
            slotItem1_.onEnter(team1);
            slotItem2_.onEnter(team2);
            slotItem3_.onEnter(team3);
            // Waits one frame after the slots receive their teams before effects and badges are
            // set.
            yield return null;
            // A golden-pig team outside any match gets its own effect; slots already lit by a
            // match are left as they are.
            if (!slotItemFx1_.gameObject.activeSelf)
                slotItemFx1_.gameObject.SetActive(team1.isGoldenPig == 1 && sameCountryCount1 == 1);
            if (!slotItemFx2_.gameObject.activeSelf)
              slotItemFx2_.gameObject.SetActive(team2.isGoldenPig == 1 && sameCountryCount2 == 1);
            if (!slotItemFx3_.gameObject.activeSelf)
              slotItemFx3_.gameObject.SetActive(team3.isGoldenPig == 1 && sameCountryCount3 == 1);
            if((team1.isGoldenPig==1 && sameCountryCount1==1) || (team2.isGoldenPig==1 && sameCountryCount2==1) || (team3.isGoldenPig==1 && sameCountryCount3==1)){
                CMM.current.playSoundEffect("Audio/goldenAwardsTwoSame");
            }
            ShowPlus(plusImage1_, team1.isGoldenPig, sameCountryCount1);
            ShowPlus(plusImage2_, team2.isGoldenPig, sameCountryCount2);
            ShowPlus(plusImage3_, team3.isGoldenPig, sameCountryCount3);
            slotItem1_.gameObject.SetActive(true);
            slotItem2_.gameObject.SetActive(true);
            slotItem3_.gameObject.SetActive(true);
            // Restores a white tint on the result slots before they are shown.
            slotItem1_.GetComponent<Image>().color = Color.white;
            slotItem2_.GetComponent<Image>().color = Color.white;
            slotItem3_.GetComponent<Image>().color = Color.white;
            enterLineupButton1_.gameObject.SetActive(true);
            enterLineupButton2_.gameObject.SetActive(true);
            enterLineupButton3_.gameObject.SetActive(true);
			enterLineupButton1_.gameObject.GetComponent<Image>().enabled = false;
			enterLineupButton2_.gameObject.GetComponent<Image>().enabled = false;
			enterLineupButton3_.gameObject.GetComponent<Image>().enabled = false;
            buttonFx1_.gameObject.SetActive(true);
            buttonFx2_.gameObject.SetActive(true);
            buttonFx3_.gameObject.SetActive(true);
            notSpinEnterLineupButton1_.gameObject.SetActive(false);
            notSpinEnterLineupButton2_.gameObject.SetActive(false);
            notSpinEnterLineupButton3_.gameObject.SetActive(false);
            tipText_.text = "请点击按钮选择国家";
            buttonOnSpin_.gameObject.SetActive(false);
            // The disabled-looking lever now only warns that a country must be picked first.
            hadClickButtonOnSpin_.gameObject.SetActive(true);
        }

        // Enables all three enter-lineup buttons, whichever branch ran above.
        SetEnterLineupButtonClickState(true);
        countryTotalNum = goldenAwardsTeams_.Length;
        // Sized to the filtered team count; initArena fills it once per reel.
        lineupGoldenAwardsTeams_ = new GoldenAwardsTeam[countryTotalNum];
        slotLines = new List<SlotLine>();
        initArena();
	}

    /// <summary>
    /// Unity calls this before Start on first activation and again on every re-enable, so the coin
    /// count refreshes whenever the board returns.
    /// </summary>
    public void OnEnable(){
        progressText_.text = GM.current.playerClub.goldenAwardsNumber.ToString();
    }

    /// <summary>
    /// Returns the indices 0 to max - 1 in order; max 0 gives an empty list.
    /// </summary>
    List<int> getNewList(int max){
        List<int> myList = new List<int>();

        for (var i = 0; i < max; i++)
        {
            myList.Add(i);
        }

        return myList;
    }

	/// <summary>
	/// Builds each reel from a fresh shuffle of every team index, so the three reels hold the same
	/// teams in different orders.
	/// </summary>
	private void initArena ()
	{
		lines = new  Transform[totalLine];
		// Shows the top of the current ten-level band: level 27 gives (2 + 1) * 10 = 30.
		levelText_.text = ((GM.current.playerClub.level / 10 + 1) * 10).ToString ();
		for (int j = 0; j < totalLine; j++) {
            _list = ListRandom(getNewList(countryTotalNum));
			RectTransform BaseContent = null;
			switch (j) {
			case 0:
				BaseContent = baseContent1_;
				break;
			case 1:
				BaseContent = baseContent2_;
				break;
			case 2:
				BaseContent = baseContent3_;
				break;
			}
			var slotLine = CMM.current.ui.show<SlotLine> ();
            slotLine.transform.SetParent(BaseContent);
            slotLine.idx = j;
            slotLine.items = new SlotItem[countryTotalNum];
            slotLines.Add (slotLine);
			var line = slotLine.transform;
            lines[j] = line;
            line.SetParent(BaseContent);
            // Places the reels 200 units apart, at x = -210, -10 and 190.
            line.localPosition = new Vector3( -210+j * 200, -360, 0);
            line.localScale = Vector3.one;
            // Moves the reel to the front of the sibling order, so it draws behind later siblings
            // of its base content.
            line.SetAsFirstSibling();
			for (int i = 0; i < _list.Count; i++) {
				var tempItem = CMM.current.ui.show<SlotItem> ();
				tempItem.parentBoard_ = transform;
				tempItem.name = "SlotItem" + _list [i];
				tempItem.transform.SetParent (line);
				// Items are stacked 120 units apart starting at -120, so item 3 sits at 240.
				tempItem.SetSlotContentPosition (new Vector3 (0,  -120 + i * 120, 0));
				// Each reel overwrites this array, so after the loop it holds the third reel's
				// order.
				lineupGoldenAwardsTeams_ [i] = goldenAwardsTeams_.FirstOrDefault (a => a.typeId == _list [i] + 1);
				tempItem.index_ = _list [i];
				tempItem.onEnter (lineupGoldenAwardsTeams_ [i]);
				slotLine.items [i] = tempItem;
				// The team at position 3 becomes the reel's current item.
				if (i == 3) {
					slotLine.curItemNum = _list [i];
				}
			}
			slotLine.onEnter ();
		}
	}
	/// <summary>
	/// Shuffles the list in place by swapping each position with an index drawn from rd.Next, then
	/// returns the same list object.
	/// </summary>
	private List<int> ListRandom(List<int> myList) { 
		var rd = new System.Random();
		int randomIndex=0;
		int tmp=0;
		for(int i = 0; i < myList.Count; i++) {
			randomIndex = rd.Next(0,myList.Count - 1); 
			if (randomIndex != i) {
				tmp = myList [i];
				myList [i] = myList [randomIndex];
				myList [randomIndex] = tmp;
			}
		}
		return myList; 
	}

	/// <summary>
	/// Started only by refreshIsFinishState, after that method has stored its wrapper in
	/// goldenAwardsWrapper_; isRote is read from that stored wrapper.
	/// </summary>
	IEnumerator showRate ()
    {
        var wrapper = new GoldenAwardsWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();
        if (goldenAwardsWrapper_.isRote == 1)
        {
           
            //音效
            CMM.current.playSoundEffect("Audio/goldenAwardsSpinButton");
            tipText_.text = "请点击按钮选择国家";
            if (isRoll)
            {
                StartCoroutine(doRoll());
                isRoll = false;
            }

        }
        else
        {
            GM.current.playerClub.closeGuide(804);
            CMM.current.ui.show<GoldedAwardsRote>(transform);
        }
    }

    /// <summary>
    /// Entry point of the lever; all checks and server calls happen in refreshIsFinishState.
    /// </summary>
    public void onSpin ()
	{
		StartCoroutine (refreshIsFinishState());
	}

	/// <summary>
	/// Listener of the lever shown after a result, reminding the player to pick a country.
	/// </summary>
	private void hadOnSpin(){
		CMM.current.playSoundEffect ("Audio/waringEffect");
		CMM.current.ui.showSingletonMessage(l.localize("请点击按钮选择国家"), 1.5f);
	}

	/// <summary>
	/// Asks the server for the result first, so the reels only ever stop on the indices it
	/// returned.
	/// </summary>
	IEnumerator doRoll ()
	{

        var wrapper = new StartGoldenMatchWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            // Clears the roll guard so the lever can be pulled again after a failed request.
            isRoll = true;
            yield break;
        }
        wrapper.syncToMemory();
        startGoldenMatchWrapper_ = wrapper;
        remainCounter_.text = wrapper.goldenMatchTimes.ToString();
        if (wrapper.goldenMatchTimes <= 0)
            remainImage_.gameObject.SetActive(false);
		buttonOnSpin_.gameObject.SetActive (false);
		hadClickButtonOnSpin_.gameObject.SetActive (true);
        one = wrapper.matchGolden.one;
        two = wrapper.matchGolden.two;
        three = wrapper.matchGolden.three;
        // Reels start 0.5 seconds apart; with the one-second pause the reels stop 2.5 seconds
        // after the first one starts.
        for (int l = 0; l < totalLine; l++)
        {
            slotLines[l].roll();
			yield return new WaitForSeconds(0.5f);
        }
        //显示开奖动画
        yield return new WaitForSeconds(1f);
        slotLines[0].stop(wrapper.matchGolden.one);
        slotLines[1].stop(wrapper.matchGolden.two);
        slotLines[2].stop(wrapper.matchGolden.three);

		yield return new WaitForSeconds(0.5f);
        // An extra 0.4 seconds is waited while golden-pig teams are in play.
        if (CCGlobalVariable.activeGoldenPig)
        {
            yield return new WaitForSeconds(0.4f);
        }

		//停止滚动 显示开奖效果
        sameCountryCount1 = 1;
        sameCountryCount2 = 1;
        sameCountryCount3 = 1;
        FXCount = 0;
        isOpen = false;
        slotItemFx1_.gameObject.SetActive(false);
        slotItemFx2_.gameObject.SetActive(false);
        slotItemFx3_.gameObject.SetActive(false);
        if (one == two && three == two)
        {
            CMM.current.playSoundEffect("Audio/goldenAwardsThreeSame");
            slotItemFx1_.gameObject.SetActive(true);
            slotItemFx2_.gameObject.SetActive(true);
            slotItemFx3_.gameObject.SetActive(true);
            FXCount = 1;
            isOpen = true;
            sameCountryCount1 = 3;
            sameCountryCount2 = 3;
            sameCountryCount3 = 3;
        }
        else if (one == two)
        {
            CMM.current.playSoundEffect("Audio/goldenAwardsTwoSame");
            slotItemFx1_.gameObject.SetActive(true);
            slotItemFx2_.gameObject.SetActive(true);
            sameCountryCount1 = 2;
            sameCountryCount2 = 2;
            FXCount = 2;
            isOpen = true;
        }
        else if (one == three)
        {
            CMM.current.playSoundEffect("Audio/goldenAwardsTwoSame");
            slotItemFx1_.gameObject.SetActive(true);
            slotItemFx3_.gameObject.SetActive(true);
            sameCountryCount1 = 2;
            sameCountryCount3 = 2;
            FXCount = 3;
            isOpen = true;
        }
        else if (two == three)
        {
            CMM.current.playSoundEffect("Audio/goldenAwardsTwoSame");
            slotItemFx2_.gameObject.SetActive(true);
            slotItemFx3_.gameObject.SetActive(true);
            sameCountryCount2 = 2;
            sameCountryCount3 = 2;
            FXCount = 4;
            isOpen = true;
        }
        var team1 = goldenAwardsTeams_.FirstOrDefault(a => a.typeId == one + 1);
        var team2 = goldenAwardsTeams_.FirstOrDefault(a => a.typeId == two + 1);
        var team3 = goldenAwardsTeams_.FirstOrDefault(a => a.typeId == three + 1);
        if (!slotItemFx1_.gameObject.activeSelf)
            slotItemFx1_.gameObject.SetActive(team1.isGoldenPig == 1 && sameCountryCount1 == 1);
        if (!slotItemFx2_.gameObject.activeSelf)
            slotItemFx2_.gameObject.SetActive(team2.isGoldenPig == 1 && sameCountryCount2 == 1);
        if (!slotItemFx3_.gameObject.activeSelf)
            slotItemFx3_.gameObject.SetActive(team3.isGoldenPig == 1 && sameCountryCount3 == 1);
        if ((team1.isGoldenPig == 1 && sameCountryCount1 == 1) || (team2.isGoldenPig == 1 && sameCountryCount2 == 1) || (team3.isGoldenPig == 1 && sameCountryCount3 == 1))
        {
            CMM.current.playSoundEffect("Audio/goldenAwardsTwoSame");
        }
        ShowPlus(plusImage1_, team1.isGoldenPig, sameCountryCount1);
        ShowPlus(plusImage2_, team2.isGoldenPig, sameCountryCount2);
        ShowPlus(plusImage3_, team3.isGoldenPig, sameCountryCount3);
        // The enter-lineup buttons appear one second after the effects, and only then is the roll
        // guard released.
        yield return new WaitForSeconds(1f);
        enterLineupButton1_.gameObject.SetActive(true);
        enterLineupButton2_.gameObject.SetActive(true);
        enterLineupButton3_.gameObject.SetActive(true);
        enterLineupButton1_.gameObject.GetComponent<Image>().enabled = false;
        enterLineupButton2_.gameObject.GetComponent<Image>().enabled = false;
        enterLineupButton3_.gameObject.GetComponent<Image>().enabled = false;
        buttonFx1_.gameObject.SetActive(true);
        buttonFx2_.gameObject.SetActive(true);
        buttonFx3_.gameObject.SetActive(true);
        notSpinEnterLineupButton1_.gameObject.SetActive(false);
        notSpinEnterLineupButton2_.gameObject.SetActive(false);
        notSpinEnterLineupButton3_.gameObject.SetActive(false);
        isRoll = true;
	}

	/// <summary>
	/// Switches off the background and slot effects before opening the rules board.
	/// </summary>
	private void ruleButton_click(){
        //音乐
        OnOrOffBackFx(false, false, 0);
		CMM.current.playSoundEffect ("Audio/hitButton");
        CMM.current.ui.show<GoldenAwardsRule>();
      }

    /// <summary>
    /// The background is only toggled when its state differs. With isOpenFX false every slot effect
    /// is hidden; otherwise FxNumber picks the pattern, and codes outside 0 to 4 leave the effects
    /// unchanged.
    /// </summary>
    public void OnOrOffBackFx(bool active,bool isOpenFX,int FxNumber){
		if (active != backFx.gameObject.activeSelf) {
            backFx.gameObject.SetActive(active);
		}
		if(isOpenFX){
			if (FxNumber == 0) {
				slotItemFx1_.gameObject.SetActive (false);
				slotItemFx2_.gameObject.SetActive (false);
				slotItemFx3_.gameObject.SetActive (false);
			}
			if (FxNumber == 1) {
				slotItemFx1_.gameObject.SetActive (true);
				slotItemFx2_.gameObject.SetActive (true);
				slotItemFx3_.gameObject.SetActive (true);
			}
			if (FxNumber == 2) {
				slotItemFx1_.gameObject.SetActive (true);
				slotItemFx2_.gameObject.SetActive (true);
				slotItemFx3_.gameObject.SetActive (false);
			}
			if (FxNumber == 3) {
				slotItemFx1_.gameObject.SetActive (true);
				slotItemFx2_.gameObject.SetActive (false);
				slotItemFx3_.gameObject.SetActive (true);
			}
			if (FxNumber == 4) {
				slotItemFx1_.gameObject.SetActive (false);
				slotItemFx2_.gameObject.SetActive (true);
				slotItemFx3_.gameObject.SetActive (true);
			}
		}else{
			slotItemFx1_.gameObject.SetActive (false);
			slotItemFx2_.gameObject.SetActive (false);
			slotItemFx3_.gameObject.SetActive (false);
		}
	}

	//进入阵容1按钮
    private void enterLineupButton1_click(){
        if (!isRoll)
        {
            //音效
            CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("请稍后"), 1.5f);
		}else
		{
		
		var team = goldenAwardsTeams_.FirstOrDefault(a => a.typeId == one + 1);
        OnOrOffBackFx(false,false,0);
        var board = CMM.current.ui.show<GoldenAwardsMatchBoard>();
		board.loadData(team,sameCountryCount1);
        board.setParentBoard(this);
            //音效
            CMM.current.playSoundEffect("Audio/goldenAwardsCountryButton");
		}
     }

	//进入阵容2按钮
	private void enterLineupButton2_click(){
        if (!isRoll)
        {
            //音效
            CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("请稍后"), 1.5f);
		}else
		{

		var team = goldenAwardsTeams_.FirstOrDefault(a => a.typeId == two + 1);
       OnOrOffBackFx(false,false,0);
        var board = CMM.current.ui.show<GoldenAwardsMatchBoard>();
		board.loadData(team,sameCountryCount2);
        board.setParentBoard(this);
            //音效
            CMM.current.playSoundEffect("Audio/goldenAwardsCountryButton");
		}
	}

	//进入阵容3按钮
	private void enterLineupButton3_click(){
        if (!isRoll)
        {
            //音效
            CMM.current.playSoundEffect("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("请稍后"), 1.5f);
		}else
		{
		var team = goldenAwardsTeams_.FirstOrDefault(a => a.typeId == three + 1);
		OnOrOffBackFx(false,false,0);
        var board = CMM.current.ui.show<GoldenAwardsMatchBoard>();
		board.loadData(team,sameCountryCount3);
        board.setParentBoard(this);
            //音效
            CMM.current.playSoundEffect("Audio/goldenAwardsCountryButton");
		}
	}

    /// <summary>
    /// Shared by all three not-spun buttons, which only remind the player to pull the lever.
    /// </summary>
    private void notSpinEnterLineupButton_Click(){
		CMM.current.ui.showSingletonMessage(l.localize("请拉动拉杆"), 1.5f);
    }

	/// <summary>
	/// When refreshCurrencyArena exceeds 200 it stops with a message, checking both before and
	/// after the sync. Otherwise it stores the synced wrapper. With attempts left it starts
	/// showRate; with none it offers a diamond purchase priced at refreshCurrencyGoldenAwards.
	/// </summary>
	IEnumerator refreshIsFinishState ()
	{
		if (GM.current.playerClub.refreshCurrencyArena > 200)
		{
			CMM.current.ui.showSingletonMessage("购买次数已用完", 1.5f);
			yield break;
		}
		
		var wrapper = new GoldenAwardsWrapper();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
			yield break;
		wrapper.syncToMemory();
		if (GM.current.playerClub.refreshCurrencyArena > 200)
		{
			CMM.current.ui.showSingletonMessage("购买次数已用完", 1.5f);
			yield break;
		}
		else
		{
			goldenAwardsWrapper_ = wrapper;
			remainCounter_.text = goldenAwardsWrapper_.goldenMatchTimes.ToString ();
			// The remaining-count image is only hidden here, never shown again.
			if (goldenAwardsWrapper_.goldenMatchTimes <= 0)
				remainImage_.gameObject.SetActive (false);
			if (goldenAwardsWrapper_.goldenMatchTimes > 0) {
				StartCoroutine (showRate ());
			} else {
				CMM.current.playSoundEffect ("Audio/waringEffect");
				CMM.current.ui.show<ConfirmBoard> ("Prefabs/UI/DynamicReading/", string.Format (l.localize ("你要花费{0}钻石购买黄金赛次数吗?"), GM.current.playerClub.refreshCurrencyGoldenAwards), "").OnConfirm = () => {
					StartCoroutine(OnAddTimesClick());
				};     
			}
		}
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Diamonds are compared locally before the purchase request; when short, the recharge prompt
	/// opens and nothing is sent.
	/// </summary>
	protected IEnumerator OnAddTimesClick ()
	{
		if (GM.current.playerClub.diamond < GM.current.playerClub.refreshCurrencyGoldenAwards) {
			CMM.current.ui.show<CurrencyNotEnough> ().loadData (ClassType.Diamond, "钻石不足！前往充值？");
			yield break;
		}
		var wrapper = new BuyGoldenMatchTimesWrapper ();
        yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError)
			yield break;
		wrapper.syncToMemory ();
        remainCounter_.text = wrapper.goldenMatchTimes.ToString();
        remainImage_.gameObject.SetActive(false);
        // Pulls the lever again, so the new count is fetched and checked by refreshIsFinishState
        // before rolling.
        onSpin();
	}
	/// <summary>
	/// The shop stays closed while a roll is running.
	/// </summary>
	private void shopButton_click(){
		if (!isRoll)
	    {
			//音效
			CMM.current.playSoundEffect ("Audio/waringEffect");
			CMM.current.ui.showSingletonMessage(l.localize("请稍后"), 1.5f);
		}else
		{
        	CMM.current.ui.show<ShopGoldenAwardsBoard> ();
		}
    }

	private void leftTipsButton_click(){
		CMM.current.ui.showSingletonMessage(l.localize("金球币可在黄金大奖赛中获得，一个净胜球获得一枚，最高可翻4倍奖励。"), 1.5f);
	}

	/// <summary>
	/// Sets the interactable state of all three enter-lineup buttons together; Start enables them
	/// once the board state is known.
	/// </summary>
	public void SetEnterLineupButtonClickState(bool interactable) {
		enterLineupButton1_.interactable = interactable;
		enterLineupButton2_.interactable = interactable;
		enterLineupButton3_.interactable = interactable;
	}
}
