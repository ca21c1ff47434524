/*
 * Shows a league match result: both clubs' borders, names and scores, a win/draw/loss marker, goal
 * markers on a timeline, a stat comparison and animated player rows. loadData fills the club part
 * from a LeagueRaceTable, stores the JSON log string, then calls show. show parses that log into a
 * LeagueResultLog and, based on home or away, routes each side's data to the player's or the
 * opponent's widgets. The share handlers swap the buttons for a logo and restore them afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;
using System.Collections;
using UniLinq;
public class LeagueFightDetailBoard :CCMaskBehaviour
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

    protected ArenaClub arenaClub_;

    [SerializeField]
    protected Transform line;


    /// <summary>
    /// Ball marker times from 0 to 5400 are spread over 500 units of the line.
    /// </summary>
    private float showGameTime = 5400f;

    private string leagueResultLogStr_;

    [SerializeField]
    protected Image logoImage_;

    [SerializeField]
    protected Button shareButton_;

    void Awake()
    {
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);

        // Confirm closes the board; see confirmClick.
        confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);
    }

    public void loadData(LeagueRaceTable leagueRaceTable, string leagueResultLogStr)
    {
        // The log string must be stored before show runs, because show parses this field.
        leagueResultLogStr_ = leagueResultLogStr;

        //我的球队
        GameObject border = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        clubBorderA_ = GameObject.Instantiate(border);
        clubBorderA_.transform.SetParent(clubBorderTransA_, false);
        BorderAvter borderL = clubBorderA_.GetComponent<BorderAvter>();
        borderL.load(GM.current.playerClub.badgeId, MatchType.None, true, true, false);
        // The player's own border gets -99 for both world-rank arguments, the same sentinel the
        // opponent branch below tests for areaId.
        borderL.loadWorldRank(-99, -99);
        clubNameOur_.text = GM.current.playerClub.name;
        teamNameOur_.text = GM.current.playerClub.name;
        clubNameA_.text = GM.current.playerClub.name;
        scoreOur_.text = leagueRaceTable.selfScore.ToString();

        //对手
        GameObject borders = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(leagueRaceTable.borderId, leagueRaceTable.clubId, -99));
        clubBorderB_ = GameObject.Instantiate(borders);
        clubBorderB_.transform.SetParent(clubBorderTransB_, false);
        BorderAvter borderR = clubBorderB_.GetComponent<BorderAvter>();
        borderR.load(leagueRaceTable.badgeId, MatchType.None, true, true, false);
        if (leagueRaceTable.areaId == -99)
        {
            borderR.loadWorldRank(leagueRaceTable.clubId, -99);
        }
        else
        {

            borderR.loadWorldRank(leagueRaceTable.clubId, leagueRaceTable.areaId);
        }
        clubNameVS_.text = leagueRaceTable.clubName;
        scoreVS_.text = leagueRaceTable.enemyScore.ToString();
        clubNameB_.text = leagueRaceTable.clubName;
        teamNameVS_.text = leagueRaceTable.clubName;

        //输赢平的图片

        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);
        resultImageWordFx_[2].gameObject.SetActive(false);

        // Example: 2-1 gives 1, so marker 0 shows; 1-1 gives 0, so marker 2 shows; 0-2 gives -2,
        // so marker 1 shows.
        int a = leagueRaceTable.selfScore - leagueRaceTable.enemyScore;

        if (a > 0)
        {
            resultImageWordFx_[0].gameObject.SetActive(true);
        }
        else if (a==0) {
            resultImageWordFx_[2].gameObject.SetActive(true);
        }
        else
        {
            resultImageWordFx_[1].gameObject.SetActive(true);
        }

        show(leagueRaceTable.homeOrGuest);
    }

    //球在线上的位置
    private void showBall(string scoreTimes, float f)
    {
        // Zero entries are skipped, and an empty string parses to a single 0, so it adds no ball.
        foreach (float a in StringToList(scoreTimes))
        {
            if (a != 0)
            {

                Component com = CMM.current.ui.show<GameBall>(line);
                com.transform.SetParent(line);
                // Example: a time of 2700 gives 2700/5400*500 = 250, then +110-305 gives x = 55.
                // Times from 0 to 5400 map to x from -195 to 305.
                float b = a / showGameTime * 500 + 110-305;
                Vector3 c = new Vector3(b, f, 0);
                com.transform.localPosition = c;

            }
        }
    }

    //分析
    private void showAnalysis(string returnValuesA, string returnValuesB)
    {
        // Row i pairs the i-th NameKeys key with the i-th number in each returnValues string, so
        // both strings need at least as many numbers as there are keys.
        string[] a = MatchData.NameKeys.Keys.ToArray();
        GameObject b = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
        for (int i = 0; i < a.Length; i++)
        {
            string v = a[i];
            // Index 2 also fills the headline ball-control percentages.
            if (i == 2)
            {
                ballControlOur_.text = string.Format("{0:f0}%", (float)StringToInt(returnValuesA)[2]);
                ballControlVs_.text = string.Format("{0:f0}%", (float)StringToInt(returnValuesB)[2]);

            }
            string c = StringToInt(returnValuesA)[i].ToString();
            string d = StringToInt(returnValuesB)[i].ToString();
            // Entries 2 and 4 are shown with a percent sign.
            if (i == 4 || i == 2)
            {
                c += "%";
                d += "%";
            }
            // The prefab b, created once above the loop, serves as the template for every row.
            CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, b).loadData(MatchData.NameKeys[v], c, d);
        }
    }

    //卡片出现
    IEnumerator LuagueCardItem(LeagueResultCard[] leagueResultCard, RectTransform rectTransform)
    {
        // A null card array shows nothing.
        if (leagueResultCard != null)
        {
            int logoCountInRow = 2;
            Vector2 startPos = new Vector2(226.4f, -22);
            Vector2 logoDis = new Vector2(448, -28);
            CMM.current.ui.createPrefab<LeagueCardItem>();
            for (int i = 0, max = leagueResultCard.Length; i < max; i++)
            {
                LeagueCardItem logoItem = CMM.current.ui.show<LeagueCardItem>(rectTransform);
                logoItem.load(leagueResultCard[i]);
                RectTransform rect = logoItem.transform as RectTransform;
                // Two per row: x steps by 448 and y by -28. Example: i=3 gives (226.4+448, -22-28)
                // = (674.4, -50).
                rect.anchoredPosition =startPos+ new Vector2(i % logoCountInRow * logoDis.x, i / logoCountInRow * logoDis.y);

                // Each row starts fully transparent, gets a CCFadeAllTo action, and the next row
                // follows 0.05 seconds later.
                UIExtend.CCSetAllAlpha(rect, 0);
                rect.runAction(new CCFadeAllTo(1, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
    //初始化
    private void show(LeagueState state)
    {
        LeagueResultLog data = JsonMapper.ToObject<LeagueResultLog>(leagueResultLogStr_);

        // The log's A side is the home side. When the player is at home, A data goes to the
        // player's widgets; otherwise the sides are swapped. Either way the player's balls sit at
        // y 12.5 and the opponent's at -12.5.
        if (state == LeagueState.SELF_IS_HOME)
        {
            showBall(data.scoreTimesA, 12.5f);
            showBall(data.scoreTimesB, -12.5f);

            showAnalysis(data.returnValuesA, data.returnValuesB);
            StartCoroutine(LuagueCardItem(data.leagueResultCardA, cardExpsRealContentA_));
            StartCoroutine(LuagueCardItem(data.leagueResultCardB, cardExpsRealContentB_));

            formationA_.text ="阵容" + data.formationA;
            formationB_.text = "阵容" + data.formationB;
        }
        else
        {
            showBall(data.scoreTimesB, 12.5f);
            showBall(data.scoreTimesA, -12.5f);

            showAnalysis(data.returnValuesB, data.returnValuesA);
            StartCoroutine(LuagueCardItem(data.leagueResultCardA, cardExpsRealContentB_));
            StartCoroutine(LuagueCardItem(data.leagueResultCardB, cardExpsRealContentA_));
            formationA_.text = "阵容" + data.formationB;
            formationB_.text ="阵容"+ data.formationA;
        }
    }

    private static int[] StringToInt(string str)
    {

        // Example: "[3,5,60]" splits into "", "3", "5", "60", "", and that yields [3,5,60]. The
        // first and last pieces are dropped, so the string needs a bracket at each end, and any
        // entry that fails to parse stays 0.
        string[] s = str.Split(',', '[', ']');
        int[] d = new int[s.Length - 2];
        for (int i = 1; i < s.Length - 1; i++)
        {

            int.TryParse(s[i], out d[i - 1]);
        }
        return d;
    }
    private static float[] StringToList(string str)
    {
        // Example: "1200,3400" gives [1200,3400]; any entry that fails to parse becomes 0.
        string[] arr = str.Split(new char[] { ',' }); //字符分割
        float[] d = new float[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            float.TryParse(arr[i], out d[i]);
        }
        return d;
    }
    public void confirmClick()
    {
        // The board is closed first, then the button sound plays.
        UIExtend.CCClose(transform, true);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private void shareButton_click()
    {
        // Shows the logo and hides both buttons, leaving the layout meant for a screenshot.
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }
        if (confirmButton_.gameObject.activeSelf)
        {
            confirmButton_.gameObject.SetActive(false);
        }
    }

    IEnumerator waitForScreenShot()
    {
        // After 0.2 seconds a 1.5-second message shows. Once it ends, the buttons come back, the
        // logo hides and the share chooser opens.
        yield return new WaitForSeconds(0.2f);

        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);

        yield return new WaitForSeconds(1.5f);

        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }
        if (!confirmButton_.gameObject.activeSelf)
        {
            confirmButton_.gameObject.SetActive(true);
        }

        CMM.current.ui.show<ShareChooseSceneBoard>();
    }

}
