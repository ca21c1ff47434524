/*
 * End-of-season result board for the club's league. Awake builds the club's border and badge, sets
 * the league flag and hides every level board. load then picks one board and a headline by
 * comparing the final ranking with the promotion and downgrade limits of the current league level.
 * The share button shows a logo and hides the share and confirm buttons, and waitForScreenShot
 * restores them after a short wait and opens ShareChooseSceneBoard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeagueUpGradeBoard : MonoBehaviour
{
    /// <summary>
    /// Needs at least six entries: 0 to 3 for promotion by place, 4 for staying up, 5 for
    /// relegation.
    /// </summary>
    [SerializeField]
    GameObject[] levelBoards_;

    [SerializeField]
    protected Transform clubBorderTrans_;

    [SerializeField]
    protected GameObject clubBorder_;

    [SerializeField]
    protected Text clubLeagueName_;
    [SerializeField]
    protected Text ranging_;
    [SerializeField]
    protected Image leagueFlag_;

    [SerializeField]
    private Button sureBtn_;

    [SerializeField]
    private Button showOffBtn_;

    [SerializeField]
    protected Image logoImage_;

    [SerializeField]
    protected Button shareButton_;

    void Awake()
    {
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);

        sureBtn_.onClick.AddListener(sureClick);
        showOffBtn_.onClick.AddListener(showOffBtn_click);

        // The prefab path ends in the club's borderId. The instance is parented without keeping
        // its world position, so it takes the slot's layout.
        GameObject avterObj = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        clubBorder_ = UnityEngine.Object.Instantiate(avterObj);
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);

        BorderAvter borderAvter = clubBorder_.GetComponent<BorderAvter>();
        borderAvter.load(GM.current.playerClub.badgeId,MatchType.None,false,false,true);
        borderAvter.loadWorldRank(-99,-99);

        // The flag sprite id is one above the league level.
        leagueFlag_.sprite = CMM.current.ui.createSprite<LeagueFlag>(GM.current.playerClub.leagueMatchLevel + 1);

        // All boards start hidden, so load leaves exactly one visible.
        for (int i = 0; i < levelBoards_.Length; i++)
        {
            levelBoards_[i].SetActive(false);
        }
    }

    void sureClick()
    {
        transform.CCClose(true);
    }


    public void load(int ranking)
    {
        // getRank gives a numeral only for 1 to 15; any other ranking leaves the number empty.
        ranging_.text = (string.Format(l.localize("第{0}名"), getRank(ranking)));
        // Both lookups use the current league level; self is that league's name and appears in
        // every headline.
        string self = CCEntityFactory.create<LeagueMatchesName>(GM.current.playerClub.leagueMatchLevel).name;
        LeagueUp leagueUp = CCEntityFactory.create<LeagueUp>(GM.current.playerClub.leagueMatchLevel);

        // Example with promotion 3 and downgrade 10: rank 2 shows board 1, rank 3 shows board 2,
        // rank 5 shows board 4, and rank 10 or worse shows board 5.
        if (ranking <= leagueUp.promotion)
        {
            CMM.current.playSoundEffectBackup1("Audio/gameOverVictory");
            clubLeagueName_.text = string.Format(l.localize("晋级{0}联赛"), self);
            if(ranking ==1)
            {
                levelBoards_[0].SetActive(true);
            }
            else if (ranking == 2)
            {
                levelBoards_[1].SetActive(true);
            }
            else if (ranking == 3)
            {
                levelBoards_[2].SetActive(true);
            }
            else
            {
                // Every promotion place after third shares board 3.
                levelBoards_[3].SetActive(true);
            }
        }
        else if (ranking >= leagueUp.promotion && ranking < leagueUp.downgrade)
        {
            CMM.current.playSoundEffectBackup1("Audio/gameOverVictory");
            clubLeagueName_.text = string.Format(l.localize("保级{0}联赛"), self);
            levelBoards_[4].SetActive(true);
        }
        else
        {
            CMM.current.playSoundEffectBackup1("Audio/gameOverLose");
            clubLeagueName_.text = string.Format(l.localize("降级{0}联赛"), self);
            levelBoards_[5].SetActive(true);
        }
        
    }

    /// <summary>
    /// Fixed lookup from 1 to 15 to Chinese numerals; anything else returns the empty string.
    /// </summary>
    string getRank(int rank)
    {
        string rankStr = "";

        if(rank==1)
        {
            rankStr = "一";
        }
        else if (rank == 2)
        {
            rankStr = "二";
        }
        else if (rank == 3)
        {
            rankStr = "三";
        }
        else if (rank == 4)
        {
            rankStr = "四";
        }
        else if (rank == 5)
        {
            rankStr = "五";
        }
        else if (rank == 6)
        {
            rankStr = "六";
        }
        else if (rank == 7)
        {
            rankStr = "七";
        }
        else if (rank == 8)
        {
            rankStr = "八";
        }
        else if (rank == 9)
        {
            rankStr = "九";
        }
        else if (rank == 10)
        {
            rankStr = "十";
        }
        else if (rank == 11)
        {
            rankStr = "十一";
        }
        else if (rank == 12)
        {
            rankStr = "十二";
        }
        else if (rank == 13)
        {
            rankStr = "十三";
        }
        else if (rank == 14)
        {
            rankStr = "十四";
        }
        else if (rank == 15)
        {
            rankStr = "十五";
        }
        return rankStr;
    }

    void showOffBtn_click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("功能暂未开启，敬请期待"), 1.5f);
    }

    void shareButton_click()
    {
        //打开screenShot 处于可选择状态
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }

        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }

        if (sureBtn_.gameObject.activeSelf)
        {
            sureBtn_.gameObject.SetActive(false);
        }
    }

    IEnumerator waitForScreenShot()
    {
        // The two waits total 1.7 seconds, and the message appears after the first 0.2.
        yield return new WaitForSeconds(0.2f);

        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);

        yield return new WaitForSeconds(1.5f);

        // Restores the share and confirm buttons and hides the logo, the reverse of
        // shareButton_click.
        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }

        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }

        if (!sureBtn_.gameObject.activeSelf)
        {
            sureBtn_.gameObject.SetActive(true);
        }

        CMM.current.ui.show<ShareChooseSceneBoard>();
    }

}
