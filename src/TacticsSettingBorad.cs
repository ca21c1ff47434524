/*
 * Lets the player choose a whole-field attack style, a defense style and, for three of the attack
 * styles, a pass variant, then writes the choice back to the lineup data on close. On Awake, the
 * pass variants for each side are read from PlayerPrefs under a key built from channel, area,
 * account and club ids. Start reads the current attack and defense ids from the enclosing
 * LineupBoard, derives the coarse attack group and refreshes the toggles, texts and pass buttons.
 * Toggle changes go through Change to ChangeData, and pass-button clicks cycle the variant and
 * save it at once. Closing either writes the ids locally or, for LadderBetsMatch, first syncs them
 * with the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using JSONObject = SimpleJson.JsonObject;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class TacticsSettingBorad : CCMaskBehaviour
{
    /// <summary>
    /// Pass variant shown in the label. None means the current attack type has no pass variant, and
    /// rushPassBall then returns an empty label.
    /// </summary>
    public enum TacticsPassBallType
    {
        None,
        AI,
        Head,
        Ground
    }

    [SerializeField]
    protected ToggleGroupController toggles1_;      //全场进攻
    [SerializeField]
    protected ToggleGroupController toggles2_;      //防守方式
    /// <summary>
    /// Indexed 0 Side, 1 Left, 2 Right by showPassBallBtn. All three share the passBallClick
    /// handler, which decides by the attack toggle, not by which button was pressed.
    /// </summary>
    [SerializeField]
    protected Button[] passBallBtns_;   //传球方式 AI 头球 地面
    [SerializeField]
    protected Button closeButton_;

    [SerializeField]
    protected Text attackTxt_;              //进攻描述文字
    /// <summary>
    /// Labels for the pass variant, indexed like passBallBtns_ (0 Side, 1 Left, 2 Right).
    /// showPassBallTypeText writes only the one matching the current attack type.
    /// </summary>
    [SerializeField]
    protected Text[] passBallTxts;
    [SerializeField]
    protected Text defensekTxt_;            //防守描述文字

    [SerializeField]
    protected Image tacticsImg_;

    //进攻描述
    [SerializeField]
    protected string[] attackDescTxt_;  

    //防守描述
    [SerializeField]
    protected string[] defensekDescTxt_; 

    /// <summary>
    /// Paired with Object_ by index. The first five entries belong to the attack toggles and the
    /// rest to the defense toggles. SetTxtActive indexes Object_ with every index of txtObject_, so
    /// Object_ must be at least as long.
    /// </summary>
    [SerializeField]
    protected GameObject[] txtObject_;

    [SerializeField]
    protected GameObject[] Object_;

    //新进细分进攻的战术ID
    protected TacticsAttackType attackType;
    //新进细分进攻的MAX类型ID
    protected TacticsAttackMaxType attackTypeMax;

    //防守方式
    protected TacticsDefenseType defenseType;

    //对方是不是有一样的战术是为了判断要不要提示保存
    protected bool isAlreadyCopyLineup;

    //阵型面板
    LineupBoard lineupBoard_;

    /// <summary>
    /// Pass variants parsed from the saved comma list. Slots 1, 3 and 4 hold the Side, Left and
    /// Right variant (1 AI, 2 Head, 3 Ground), as read by ChangeData and written by passBallClick.
    /// The default {0,1,0,1,1} starts every variant at AI.
    /// </summary>
    private int[] HomeData;

    private int[] GuestData;

    /// <summary>
    /// Refers to the same array as HomeData or GuestData, so passBallClick's writes to data change
    /// that side's array before it is saved.
    /// </summary>
    private int[] data;

    /// <summary>
    /// Counts Change calls; ChangeData runs only from the third call on.
    /// </summary>
    private int index;

    void Awake()
    {
        // Fills data and hides the pass buttons before Start runs, so showPassBallBtn can then
        // show the right one.
        loadpassBallData();
        closeButton_.onClick.AddListener(closeClick);
    }
    /// <summary>
    /// Fills HomeData and GuestData from PlayerPrefs, picks data for the player's side, then wires
    /// and hides the pass buttons. The saved form has a trailing comma: "0,1,0,2,3," splits into
    /// six parts with an empty last one, so length drops to five. int.Parse throws on any other
    /// non-numeric part.
    /// </summary>
    protected void loadpassBallData()
    {
        string str = getTacticsSettingData();
        // PlayerPrefs.GetString returns an empty string for a key never saved, which selects the
        // defaults below.
        if (!str.Equals(""))
        {
            JSONObject jsonObj = SimpleJson.SimpleJson.DeserializeObject(str) as JSONObject;
            string str1 = jsonObj["HomeData"].ToString();
            if (str1 != "")
            {
                string[] arrHome = str1.Split(',');
                //过滤数组最后一个数据为空
                int length = arrHome.Length - 1;
                if (arrHome[length] != "")
                    length = arrHome.Length;
                HomeData = new int[length];
                for (int i = 0; i < length; i++)
                {
                    HomeData[i] = int.Parse(arrHome[i]);
                }
            }
            else
            {
                HomeData = new[] { 0, 1, 0, 1, 1 };
            }

            string str2 = jsonObj["GuestData"].ToString();
            if (str2 != null)
            {
                string[] arrGuest = str2.Split(',');
                //过滤数组最后一个数据为空
                int length = arrGuest.Length - 1;
                if (arrGuest[length] != "")
                    length = arrGuest.Length;
                GuestData = new int[length];
                for (int i = 0; i < length; i++)
                {
                    GuestData[i] = int.Parse(arrGuest[i]);
                }
            }
            else
            {
                GuestData = new[] { 0, 1, 0, 1, 1 };
            }
        }
        else
        {
            //主队
            HomeData = new[] { 0, 1, 0, 1, 1 };
            //客队
            GuestData = new[] { 0, 1, 0, 1, 1 };
        }
        // Only the player's own side is edited here. The other array is kept so it can be saved
        // back unchanged.
        if (GM.current.playerClub.isGuest)
        {
            data = GuestData;
        }
        else
        {
            data = HomeData;
        }
        // Every button is hidden here; showPassBallBtn later shows at most one.
        for (int i = 0; i < passBallBtns_.Length; i++)
        {
            passBallBtns_[i].onClick.AddListener(passBallClick);
            passBallBtns_[i].gameObject.SetActive(false);
        }

    }

    public static int StrToInt(string str)
    {
        return int.Parse(str);
    }

    /// <summary>
    /// Needs a LineupBoard among the parents, which supplies the starting attack and defense ids.
    /// getAttackMaxType must run before LoadData and showPassBallBtn, because both read
    /// attackTypeMax.
    /// </summary>
    void Start()
    {
        lineupBoard_ = UIExtend.CCFindInParents<LineupBoard>(this);
        //本队数据 客队数据
        attackType = lineupBoard_.getLineupData().newTacticsAttackId;
        defenseType = lineupBoard_.getLineupData().newTacticsDefendId;
        getAttackMaxType();
        LoadData(attackTypeMax, defenseType);
        showPassBallBtn();
    }

    /// <summary>
    /// 变化数据
    /// </summary>
    public void Change()
    {
        // The first two calls (index 0 and 1) only advance the counter. From the third call on,
        // each call applies the toggles through ChangeData.
        if (index > 1)
        {
            ChangeData();
        }
        index++;
    }

    /// <summary>
    /// Enum values are one-based, while toggle, description and object indices are zero-based,
    /// hence the -1. For example, defense value 2 selects toggle 1 and defensekDescTxt_[1].
    /// </summary>
    public void LoadData(TacticsAttackMaxType attackTypeMax, TacticsDefenseType defensekType)
    {
        toggles1_.reFresh(Convert.ToInt32(attackTypeMax) - 1, 0);
        toggles2_.reFresh(Convert.ToInt32(defensekType) - 1, 0);
        showPassBallTypeText();
        attackTxt_.text = attackDescTxt_[Convert.ToInt32(attackTypeMax) - 1];
        defensekTxt_.text = defensekDescTxt_[Convert.ToInt32(defensekType) - 1];
        SetTxtActive(Convert.ToInt32(attackTypeMax) - 1, Convert.ToInt32(defensekType) - 1);
    }

    /// <summary>
    /// 切换当前进攻战术对应的图片
    /// </summary>
    /// <param name="index1">toggles1_ 的  index</param>
    /// <param name="index2">toggles2_ 的  index</param>
    public void SetTxtActive(int index1, int index2)
    {
        // Entries 0-4 follow the attack index, and entries from 5 on follow the defense index
        // shifted by 5. For example, index1 2 and index2 1 show Object_[2] and Object_[6] and hide
        // txtObject_[2] and txtObject_[6]; every other entry gets the reverse.
        for (int i = 0; i < txtObject_.Length; i++)
        {
            if (i < 5)
            {
                txtObject_[i].gameObject.SetActive(index1 != i);
                Object_[i].gameObject.SetActive(index1 == i);
            }
            else
            {
                txtObject_[i].gameObject.SetActive((index2 + 5) != i);
                Object_[i].gameObject.SetActive((index2 + 5) == i);
            }
        }
    }

    /// <summary>
    /// Returns true as soon as any given card id matches a club card whose skillId1 is one of the
    /// four listed values. Ids with no matching card are skipped, and an empty array gives false.
    /// </summary>
    private bool checkSkill(int[] cardStartingIds)
    {
        bool hasSkill = false;
        for (int i = 0; i < cardStartingIds.Length; i++)
        {
            var cardId = cardStartingIds[i];
            var card = GM.current.playerClub.cards.FirstOrDefault(a => a.id == cardId);
            Debug.Log("card:" + (card != null ? card.name : ""));
            if (card != null)
            {
                if (card.skillId1 == 1009 || card.skillId1 == 1109 || card.skillId1 == 1034 || card.skillId1 == 1134)
                {
                    hasSkill = true;
                    break;
                }
            }
        }
        return hasSkill;
    }

    /// <summary>
    /// 展示传球方式的按钮
    /// </summary>
    private void showPassBallBtn()
    {
        // Only the Side, Left and Right groups have a pass variant, so at most one button is
        // shown, at the same index as passBallTxts. Middle, LongPass and any other group hide all
        // three.
        if (attackTypeMax == TacticsAttackMaxType.Side)
        {
            passBallBtns_[0].gameObject.SetActive(true);
            passBallBtns_[1].gameObject.SetActive(false);
            passBallBtns_[2].gameObject.SetActive(false);
        }
        else if (attackTypeMax == TacticsAttackMaxType.Left)
        {
            passBallBtns_[0].gameObject.SetActive(false);
            passBallBtns_[1].gameObject.SetActive(true);
            passBallBtns_[2].gameObject.SetActive(false);
        }
        else if (attackTypeMax == TacticsAttackMaxType.Right)
        {
            passBallBtns_[0].gameObject.SetActive(false);
            passBallBtns_[1].gameObject.SetActive(false);
            passBallBtns_[2].gameObject.SetActive(true);
        }
        else
        {
            passBallBtns_[0].gameObject.SetActive(false);
            passBallBtns_[1].gameObject.SetActive(false);
            passBallBtns_[2].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the variant to its label text. None matches no case and returns an empty string.
    /// </summary>
    private string rushPassBall(TacticsPassBallType passBallType)
    {
        string cureEPass = "";
        switch (passBallType)
        {
            case TacticsPassBallType.AI:
                cureEPass = "智能"; break;
            case TacticsPassBallType.Head:
                cureEPass = "头球"; break;
            case TacticsPassBallType.Ground:
                cureEPass = "地面"; break;
        }
        return cureEPass;
    }

    /// <summary>
    /// Two switches on attackType: the first picks the variant from the suffix (AI, Head, Ground),
    /// the second picks the label from the group (Side 0, Left 1, Right 2). For Middle or LongPass
    /// neither switch matches, text stays null, and no label changes.
    /// </summary>
    private void showPassBallTypeText()
    {
        Text text = null;
        TacticsPassBallType passBallType = TacticsPassBallType.None;
        switch (attackType)
        {
            case TacticsAttackType.SideAI:
            case TacticsAttackType.LeftAI:
            case TacticsAttackType.RightAI:
                passBallType = TacticsPassBallType.AI;
                break;
            case TacticsAttackType.LeftHead:
            case TacticsAttackType.RightHead:
            case TacticsAttackType.SideHead:
                passBallType = TacticsPassBallType.Head;
                break;
            case TacticsAttackType.LeftGround:
            case TacticsAttackType.RightGround:
            case TacticsAttackType.SideGround:
                passBallType = TacticsPassBallType.Ground;
                break;
        }
        switch (attackType)
        {
            case TacticsAttackType.SideAI:
            case TacticsAttackType.SideHead:
            case TacticsAttackType.SideGround:
                text = passBallTxts[0];
                break;
            case TacticsAttackType.LeftAI:
            case TacticsAttackType.LeftHead:
            case TacticsAttackType.LeftGround:
                text = passBallTxts[1];
                break;
            case TacticsAttackType.RightAI:
            case TacticsAttackType.RightHead:
            case TacticsAttackType.RightGround:
                text = passBallTxts[2];
                break;
        }
        if (null != text)
        {
            text.text = rushPassBall(passBallType);
        }
    }

    /// <summary>
    /// 把面板上选择的东西转化成对应的类型集合进行存储数据
    /// </summary>
    protected void getAttackMaxType()
    {
        // Collapses the detailed attack id into its group. Middle and LongPass map to themselves,
        // and the three pass variants of Side, Right and Left map to that side. An id not listed
        // leaves attackTypeMax unchanged.
        switch (attackType)
        {
            case TacticsAttackType.Middle:
                attackTypeMax = TacticsAttackMaxType.Middle;
                break;
            case TacticsAttackType.LongPass:
                attackTypeMax = TacticsAttackMaxType.LongPass;
                break;
            case TacticsAttackType.SideAI:
            case TacticsAttackType.SideHead:
            case TacticsAttackType.SideGround:
                attackTypeMax = TacticsAttackMaxType.Side;
                break;
            case TacticsAttackType.RightAI:
            case TacticsAttackType.RightHead:
            case TacticsAttackType.RightGround:
                attackTypeMax = TacticsAttackMaxType.Right;
                break;
            case TacticsAttackType.LeftAI:
            case TacticsAttackType.LeftHead:
            case TacticsAttackType.LeftGround:
                attackTypeMax = TacticsAttackMaxType.Left;
                break;
        }
    }

    /// <summary>
    /// Inverse of getAttackMaxType: builds the detailed attack id from a group and a stored variant
    /// (1 AI, 2 Head, 3 Ground). For example, (3, Left) gives LeftGround. For Side, Right and Left,
    /// any other variant value leaves attackType unchanged.
    /// </summary>
    protected void showAttackType(int passBallType, TacticsAttackMaxType attackMaxType)
    {
        switch (attackMaxType)
        {
            case TacticsAttackMaxType.Middle:
                attackType = TacticsAttackType.Middle;
                break;
            case TacticsAttackMaxType.LongPass:
                attackType = TacticsAttackType.LongPass;
                break;
            case TacticsAttackMaxType.Side:
                switch (passBallType)
                {
                    case 1:
                        attackType = TacticsAttackType.SideAI;
                        break;
                    case 2:
                        attackType = TacticsAttackType.SideHead;
                        break;
                    case 3:
                        attackType = TacticsAttackType.SideGround;
                        break;
                }
                break;
            case TacticsAttackMaxType.Right:
                switch (passBallType)
                {
                    case 1:
                        attackType = TacticsAttackType.RightAI;
                        break;
                    case 2:
                        attackType = TacticsAttackType.RightHead;
                        break;
                    case 3:
                        attackType = TacticsAttackType.RightGround;
                        break;
                }
                break;

            case TacticsAttackMaxType.Left:
                switch (passBallType)
                {
                    case 1:
                        attackType = TacticsAttackType.LeftAI;
                        break;
                    case 2:
                        attackType = TacticsAttackType.LeftHead;
                        break;
                    case 3:
                        attackType = TacticsAttackType.LeftGround;
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Puts a comma after every element, so {0,1,0,2,3} becomes "0,1,0,2,3,". Both strings are
    /// stored under one PlayerPrefs key and saved at once, and loadpassBallData drops the resulting
    /// empty last part.
    /// </summary>
    private void saveTacticsSettingData(int[] passBallHome, int[] passBallGuest)
    {
        JSONObject jsonObj = new JSONObject();
        //数组转化成string
        string passBallHomeStr = "";
        //数组转化成string
        string passBallGuestStr = "";
        for (int i = 0; i < passBallHome.Length; i++)
        {
            passBallHomeStr += passBallHome[i] + ",";
        }

        for (int i = 0; i < passBallGuest.Length; i++)
        {
            passBallGuestStr += passBallGuest[i] + ",";
        }
        jsonObj["HomeData"] = passBallHomeStr;
        jsonObj["GuestData"] = passBallGuestStr;
        PlayerPrefs.SetString("TacticsSettingData_" + getUniqueId(), jsonObj.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 获取保存的传球方式
    /// </summary>
    /// <returns></returns>
    private string getTacticsSettingData()
    {
        return PlayerPrefs.GetString("TacticsSettingData_" + getUniqueId());
    }

    /// <summary>
    /// 生成唯一ID
    /// </summary>
    /// <returns></returns>
    private string getUniqueId()
    {
        // Combines channel, area, account and club ids, so each club under each account keeps its
        // own saved variants.
        return String.Format("{0}_{1}_{2}_{3}",
            CMM.current.gameConfig.channelId,
            CMM.current.user.areaId,
            CMM.current.user.accountId,
            GM.current.playerClub.id);
    }

    /// <summary>
    /// 战术切换
    /// </summary>
    public virtual void ChangeData()
    {
        //全场进攻：禁传、短传、长传、传中
        if (2 == toggles1_.GetToggleIndex() + 1)             //禁传
        {
            //标记全场进攻类型
            showAttackType(data[1], TacticsAttackMaxType.Side);
        }
        // The Side check above is a separate if, so for toggle index 1 this chain matches nothing,
        // and execution goes on with the Side id just chosen. Toggle indices 3 and 4 rebuild the
        // Left or Right id from data, so the last chosen pass variant comes back.
        if (4 == toggles1_.GetToggleIndex() + 1)             //短传
        {
            //标记全场进攻类型
            showAttackType(data[3], TacticsAttackMaxType.Left);
        }
        else if (5 == toggles1_.GetToggleIndex() + 1)        //传中
        {
            //标记全场进攻类型
            showAttackType(data[4], TacticsAttackMaxType.Right);
        }
        else if (1 == toggles1_.GetToggleIndex() + 1)        //全场进攻
        {
            // Returns early without refreshing when neither attack nor defense changed, so the
            // panel is not reloaded and the club flag is not set. Side, Left and Right have no
            // such check.
            if (attackType == TacticsAttackType.Middle && defenseType == (TacticsDefenseType)(toggles2_.GetToggleIndex() + 1))
            {
                return;
            }
            attackType = TacticsAttackType.Middle;
        }
        else if (3 == toggles1_.GetToggleIndex() + 1)        //长传
        {
            if (attackType == TacticsAttackType.LongPass && defenseType == (TacticsDefenseType)(toggles2_.GetToggleIndex() + 1))
            {
                return;
            }
            attackType = TacticsAttackType.LongPass;
        }
        // attackTypeMax must be derived from the new attackType before showPassBallBtn and
        // LoadData read it.
        getAttackMaxType();
        showPassBallBtn();
        //全场防守
        defenseType = (TacticsDefenseType)(toggles2_.GetToggleIndex() + 1);
        //更新左边TAB文字提示
        LoadData(attackTypeMax, defenseType);
        // Set on every change that gets this far, including one that only changes the defense
        // toggle.
        GM.current.playerClub.isChangeBaller = true;
    }


    /// <summary>
    /// 用来判断战术是否与对手一直
    /// </summary>
    public void GetAlreadyCopyLineup()
    {
        //全场防守
        defenseType = (TacticsDefenseType)(toggles2_.GetToggleIndex() + 1);
        // Compares against the opposing side's saved ids: a guest compares with the home lineup,
        // and a home player with the guest lineup. defenseType is read from the toggle just above,
        // so the current toggle counts even if ChangeData has not applied it.
        if (GM.current.playerClub.isGuest)  //客队
        {
            if (attackType == lineupBoard_.getLineupHomeData().newTacticsAttackId && defenseType == lineupBoard_.getLineupHomeData().newTacticsDefendId)
            {
                isAlreadyCopyLineup = true;
            }
            else
            {
                isAlreadyCopyLineup = false;
            }
        }
        else     //主队
        {
            if (attackType == lineupBoard_.getLineupGuestData().newTacticsAttackId && defenseType == lineupBoard_.getLineupGuestData().newTacticsDefendId)
            {
                isAlreadyCopyLineup = true;
            }
            else
            {
                isAlreadyCopyLineup = false;
            }
        }
    }

    /// <summary>
    /// 传球方式btn点击
    /// </summary>
    private void passBallClick()
    {
        // Cycles the current group's variant AI → Head → Ground → AI and records it as 1, 2 or 3
        // in data slot 1, 3 or 4; any other current id starts at AI. For example, with toggle
        // index 3 and LeftHead, a click gives LeftGround and sets data[3] = 3.
        if (2 == toggles1_.GetToggleIndex() + 1)
        {
            if (attackType == TacticsAttackType.SideAI)
            {
                attackType = TacticsAttackType.SideHead;
                data[1] = 2;
            }
            else if (attackType == TacticsAttackType.SideHead)
            {
                attackType = TacticsAttackType.SideGround;
                data[1] = 3;
            }
            else if (attackType == TacticsAttackType.SideGround)
            {
                attackType = TacticsAttackType.SideAI;
                data[1] = 1;
            }
            else
            {
                attackType = TacticsAttackType.SideAI;
                data[1] = 1;
            }
        }
        else if (4 == toggles1_.GetToggleIndex() + 1)
        {
            if (attackType == TacticsAttackType.LeftAI)
            {
                attackType = TacticsAttackType.LeftHead;
                data[3] = 2;
            }
            else if (attackType == TacticsAttackType.LeftHead)
            {
                attackType = TacticsAttackType.LeftGround;
                data[3] = 3;
            }
            else if (attackType == TacticsAttackType.LeftGround)
            {
                attackType = TacticsAttackType.LeftAI;
                data[3] = 1;
            }
            else
            {
                attackType = TacticsAttackType.LeftAI;
                data[3] = 1;
            }
        }
        else if (5 == toggles1_.GetToggleIndex() + 1)
        {
            if (attackType == TacticsAttackType.RightAI)
            {
                attackType = TacticsAttackType.RightHead;
                data[4] = 2;
            }
            else if (attackType == TacticsAttackType.RightHead)
            {
                attackType = TacticsAttackType.RightGround;
                data[4] = 3;
            }
            else if (attackType == TacticsAttackType.RightGround)
            {
                attackType = TacticsAttackType.RightAI;
                data[4] = 1;
            }
            else
            {
                attackType = TacticsAttackType.RightAI;
                data[4] = 1;
            }
        }
        // data is the player's own side array, so passing it with the other side's array saves
        // both without losing the opponent's entry. Saving happens on every click, not on close,
        // and also when no branch above matched.
        if (GM.current.playerClub.isGuest)
        {
            saveTacticsSettingData(HomeData, data);
        }
        else
        {
            saveTacticsSettingData(data, GuestData);
        }

        // The group stays the same, so only the label is refreshed here; attackTypeMax and the
        // buttons are left as they are.
        showPassBallTypeText();
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private void closeClick()
    {
        // LadderBetsMatch lineups are sent to the server first, and the panel closes only after a
        // successful sync. Other match types write the ids straight into the lineup data, reset
        // the club's isAlreadyCopyLineup, call hideSameImage and close.
        if (lineupBoard_.getLineupMatchType() == LineupMatchType.LadderBetsMatch)
        {
            StartCoroutine(IECloseChlik());
            return;
        }

        GM.current.playerClub.isAlreadyCopyLineup = 0;
        //新队 or  相同 
        lineupBoard_.hideSameImage();

        lineupBoard_.getLineupData().newTacticsAttackId = attackType;
        lineupBoard_.getLineupData().newTacticsDefendId = defenseType;
        UIExtend.CCClose(transform, true);
    }

    /// <summary>
    /// Sends the side (1 guest, 0 home), both ids and whether they equal the opponent's. On a
    /// server error it stops, leaving the panel open and nothing written locally. Otherwise it
    /// stores the ids and calls hideSameImage only when they differ from the opponent's.
    /// </summary>
    IEnumerator IECloseChlik()
    {
        GetAlreadyCopyLineup();

        Debug.Log(isAlreadyCopyLineup);

        var req = new SetLineupNewTacticsAttackIdWrapper();
        req.homeOrGuest = GM.current.playerClub.isGuest ? 1 : 0;
        req.attackId = attackType;
        req.defendId = defenseType;
        req.isAlreadyCopyLineup = isAlreadyCopyLineup ? 1 : 0;
        yield return StartCoroutine(req.sync());

        if (req.hasServerError)
        {
            yield break;
        }
        req.syncToMemory();

        lineupBoard_.getLineupData().newTacticsAttackId = attackType;
        lineupBoard_.getLineupData().newTacticsDefendId = defenseType;

        if (!isAlreadyCopyLineup)
        {
            lineupBoard_.hideSameImage();
        }
        UIExtend.CCClose(transform, true);
    }
}
