/*
 * Fills a guild match result panel from a match log and a JSON league result string. loadData
 * stores the string, builds both club borders, names and scores, and picks the win, draw or loss
 * effect. It then calls show, which parses the JSON and lays out goal markers, stat rows,
 * formation labels and card lists. The home-or-guest flag decides whether the JSON's A side or B
 * side fills our half. The share button hides both buttons and reveals the logo, and
 * waitForScreenShot undoes this and opens the share board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class GuildMatchFightDetailBoard : MonoBehaviour
{
    [SerializeField]
    protected Transform clubBorderTransA_;
    [SerializeField]
    protected GameObject clubBorderA_;
    [SerializeField]
    protected Text clubNameOur_;
    [SerializeField]
    protected Text scoreOur_;
    [SerializeField]
    protected Transform clubBorderTransB_;
    [SerializeField]
    protected GameObject clubBorderB_;
    [SerializeField]
    protected Text clubNameVS_;
    [SerializeField]
    protected Text scoreVS_;
    [SerializeField]
    protected Text formationA_;
    [SerializeField]
    protected Text formationB_;
    [SerializeField]
    protected RectTransform cardExpsRealContentA_;
    [SerializeField]
    protected RectTransform analysisRealContent_;
    [SerializeField]
    protected RectTransform cardExpsRealContentB_;
    [SerializeField]
    protected GameObject[] resultImageWordFx_;
    [SerializeField]
    private Button confirmButton_;
    [SerializeField]
    protected Text teamNameOur_;
    [SerializeField]
    protected Text teamNameVS_;
    [SerializeField]
    protected Text ballControlOur_;
    [SerializeField]
    protected Text ballControlVs_;
    [SerializeField]
    protected Text clubNameA_;
    [SerializeField]
    protected Text clubNameB_;
    [SerializeField]
    protected Transform line;

    [SerializeField]
    protected Image logoImage_;
    [SerializeField]
    protected Button shareButton_;

    protected ArenaClub arenaClub_;

    /// <summary>
    /// Divisor that scales a goal time onto the 500-unit track in showBall; 90 * 60 gives 5400.
    /// </summary>
    private float showGameTime = 90 * 60;

    private void Awake()
    {
        this.shareButton_.onClick.AddListener(this.shareButton_click);
        this.logoImage_.gameObject.SetActive(false);
        this.shareButton_.gameObject.SetActive(false);
        confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);
    }

    /// <summary>
    /// show parses this string, so loadData sets it before calling show.
    /// </summary>
    private string leagueResultLogStr_;
    public void loadData(GuildMatchLog guildMatchLog, string leagueResultLogStr)
    {
        leagueResultLogStr_ = leagueResultLogStr;
        // With no opposite society the area id falls back to -99, which is passed to the
        // opponent's border id and world rank lookups.
        var oppositeAreaId = GM.current.playerClub.oppositeSociety != null ? GM.current.playerClub.oppositeSociety.areaId : -99;
        var clubBorder = ZalsaRexManager.loadAsset<GameObject>
          ("Prefabs/Border/" + GM.current.playerClub.GetBorderId
          (guildMatchLog.myClub.BorderId, guildMatchLog.myClub.Id));

        // Instantiated under slot A with worldPositionStays false, so it takes the slot's local
        // layout before its badge and world rank are loaded.
        this.clubBorderA_ = UnityEngine.Object.Instantiate(clubBorder);
        this.clubBorderA_.transform.SetParent(this.clubBorderTransA_.transform, false);
        BorderAvter ba = this.clubBorderA_.GetComponent<BorderAvter>();
        ba.load(guildMatchLog.myClub.BadgeId, MatchType.None, true, false, true);
        ba.loadWorldRank(guildMatchLog.myClub.Id);
        this.clubNameOur_.text = guildMatchLog.myClub.Name;
        teamNameOur_.text = guildMatchLog.myClub.Name;
        clubNameA_.text = guildMatchLog.myClub.Name;
        this.scoreOur_.text = guildMatchLog.myScore.ToString();

        var clubBorderVs = ZalsaRexManager.loadAsset<GameObject>
          ("Prefabs/Border/" + GM.current.playerClub.GetBorderId
          (guildMatchLog.oppositeClub.BorderId, guildMatchLog.oppositeClub.Id, oppositeAreaId));

        // Built the same way under slot B, except that the border id and world rank lookups also
        // receive oppositeAreaId.
        this.clubBorderB_ = UnityEngine.Object.Instantiate(clubBorderVs);
        this.clubBorderB_.transform.SetParent(this.clubBorderTransB_.transform, false);
        BorderAvter bv = this.clubBorderB_.GetComponent<BorderAvter>();
        bv.load(guildMatchLog.oppositeClub.BadgeId, MatchType.None, true, false, true);
        bv.loadWorldRank(guildMatchLog.oppositeClub.Id, oppositeAreaId);
        this.clubNameVS_.text = guildMatchLog.oppositeClub.Name;
        clubNameB_.text = guildMatchLog.oppositeClub.Name;
        teamNameVS_.text = guildMatchLog.oppositeClub.Name;
        this.scoreVS_.text = guildMatchLog.oppositeScore.ToString();
        // All three effects are cleared first: index 0 shows for a win, 2 for a draw and 1 for a
        // loss. For example, 3-1 gives a difference of 2 and shows index 0.
        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);
        resultImageWordFx_[2].gameObject.SetActive(false);
        int value = guildMatchLog.myScore - guildMatchLog.oppositeScore;
        if (value > 0)
        {
            resultImageWordFx_[0].gameObject.SetActive(true);
        }
        else if (value == 0)
        {
            resultImageWordFx_[2].gameObject.SetActive(true);
        }
        else
        {
            resultImageWordFx_[1].gameObject.SetActive(true);
        }
        show(guildMatchLog.homeOrGuest);
    }

    /// <summary>
    /// Places one GameBall under line at height f for each non-zero time. The x position is item /
    /// 5400 * 500 - 195, so 2700 lands at 55 and 5400 at 305. Zero or unparsable entries are
    /// skipped.
    /// </summary>
    private void showBall(string scoreTimes, float f)
    {
        var floatList = StringToList(scoreTimes);
        foreach (var item in floatList)
        {
            if (item != 0)
            {
                var t = CMM.current.ui.show<GameBall>(this.line);
                t.transform.SetParent(line);
                float n = item / showGameTime * 500 + 110 - 305;
                Vector3 v = new Vector3(n, f, 0);
                t.transform.localPosition = v;
            }
        }
    }

    /// <summary>
    /// Adds one row per key of MatchData.NameKeys, pairing the i-th number of each side's bracketed
    /// list. Each list must hold at least as many numbers as there are keys.
    /// </summary>
    private void showAnalysis(string returnValuesA, string returnValuesB)
    {
        var nameKeys = MatchData.NameKeys.Keys.ToArray();
        GameObject itemPrefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
        for (var i = 0; i < nameKeys.Length; i++)
        {
            var key = nameKeys[i];

            if (i == 2)
            {
                // The third stat also fills the ball control labels with no decimals, so 55
                // becomes "55%".
                ballControlOur_.text = string.Format("{0:f0}%", (float)StringToInt(returnValuesA)[2]);
                ballControlVs_.text = string.Format("{0:f0}%", (float)StringToInt(returnValuesB)[2]);
            }

            var aValue = ((StringToInt(returnValuesA)[i]).ToString());
            var bValue = (StringToInt(returnValuesB)[i]).ToString();

            if (i == 4 || i == 2)
            {
                aValue += "%";
                bValue += "%";
            }
            CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, itemPrefab)
                .loadData(MatchData.NameKeys[key], aValue, bValue);
        }
    }

    /// <summary>
    /// Lays out cards two per row, one every 0.05 seconds, each starting transparent and faded in.
    /// Card i sits at (226.4 + (i % 2) * 448, -22 + (i / 2) * -28), so card 3 lands at (674.4,
    /// -50). A null array shows nothing.
    /// </summary>
    IEnumerator LuagueCardItem(LeagueResultCard[] leagueResultCard, RectTransform rectTransform)
    {
        if (leagueResultCard == null)
        {
            yield break;
        }

        Vector2 pos = new Vector2(226.4f, -22f);
        Vector2 dis = new Vector2(448f, -28f);
        var cloumn = 2;
        GameObject itemPrefab = CMM.current.ui.createPrefab<LeagueCardItem>();
        for (var i = 0; i < leagueResultCard.Length; i++)
        {
            var item = CMM.current.ui.show<LeagueCardItem>(rectTransform);
            item.load(leagueResultCard[i]);
            var rt = item.transform as RectTransform;
            rt.anchoredPosition = pos + new Vector2(i % cloumn * dis.x, i / cloumn * dis.y);
            UIExtend.CCSetAllAlpha(rt, 0);
            rt.runAction(new CCFadeAllTo(1, 0.1f));
            yield return new WaitForSeconds(0.05f);
        }
    }

    private void show(int state)
    {
        var leagueResultLog = JsonMapper.ToObject<LeagueResultLog>(leagueResultLogStr_);
        // State 0 puts the A side on our half: upper goal row at 12.5, left stat column, panel A
        // cards and formationA_. Any other state swaps every pair.
        if (state == 0)
        {
            showBall(leagueResultLog.scoreTimesA, 12.5f);
            showBall(leagueResultLog.scoreTimesB, -12.5f);
            showAnalysis(leagueResultLog.returnValuesA, leagueResultLog.returnValuesB);
            StartCoroutine(LuagueCardItem(leagueResultLog.leagueResultCardA, cardExpsRealContentA_));
            StartCoroutine(LuagueCardItem(leagueResultLog.leagueResultCardB, cardExpsRealContentB_));
            formationA_.text = "阵容" + leagueResultLog.formationA;
            formationB_.text = "阵容" + leagueResultLog.formationB;
        }
        else
        {
            showBall(leagueResultLog.scoreTimesB, 12.5f);
            showBall(leagueResultLog.scoreTimesA, -12.5f);
            showAnalysis(leagueResultLog.returnValuesB, leagueResultLog.returnValuesA);
            StartCoroutine(LuagueCardItem(leagueResultLog.leagueResultCardA, cardExpsRealContentB_));
            StartCoroutine(LuagueCardItem(leagueResultLog.leagueResultCardB, cardExpsRealContentA_));
            formationA_.text = "阵容" + leagueResultLog.formationB;
            formationB_.text = "阵容" + leagueResultLog.formationA;
        }
    }

    /// <summary>
    /// Parses "[4,7,55]": splitting on commas and brackets gives "", "4", "7", "55", "", so both
    /// ends are dropped and the result is {4, 7, 55}. Pieces that fail to parse stay 0.
    /// </summary>
    private static int[] StringToInt(string str)
    {
        var v = str.Split(new char[] { ',', '[', ']' });
        int[] intV = new int[v.Length - 2];
        for (int i = 1; i < v.Length - 1; i++)
        {
            int.TryParse(v[i], out intV[i - 1]);
        }
        return intV;
    }

    /// <summary>
    /// For example, "1200,0" gives {1200, 0}; pieces that fail to parse stay 0.
    /// </summary>
    private static float[] StringToList(string str)
    {
        var v = str.Split(new char[] { ',' });
        float[] floatV = new float[v.Length];
        for (int i = 0; i < v.Length; i++)
        {
            float.TryParse(v[i], out floatV[i]);
        }
        return floatV;
    }

    public void confirmClick()
    {
        UIExtend.CCClose(transform);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Each change is guarded, so repeat clicks leave the same state.
    /// </summary>
    private void shareButton_click()
    {
        if (!this.logoImage_.gameObject.activeSelf)
        {
            this.logoImage_.gameObject.SetActive(true);
        }

        if (this.shareButton_.gameObject.activeSelf)
        {
            this.shareButton_.gameObject.SetActive(false);
        }

        if (this.confirmButton_.gameObject.activeSelf)
        {
            this.confirmButton_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After about 1.7 seconds, including a 1.5 second wait message, restores both buttons, hides
    /// the logo and opens the share choice board.
    /// </summary>
    private IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        // 等待截屏
        yield return new WaitForSeconds(1.5f);
        // 截屏完成后重新激活 shareButton
        if (!this.shareButton_.gameObject.activeSelf)
        {
            this.shareButton_.gameObject.SetActive(true);
        }

        if (this.logoImage_.gameObject.activeSelf)
        {
            this.logoImage_.gameObject.SetActive(false);
        }

        // 截屏完成后重新激活 confirmButton
        if (!this.confirmButton_.gameObject.activeSelf)
        {
            this.confirmButton_.gameObject.SetActive(true);
        }

        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
}
