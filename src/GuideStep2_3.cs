/*
 * Club selection step that cycles through the SocietyIcon table with forward and back buttons.
 * Each change writes the icon's secretary cloth id to the player club, then updates the jersey
 * sprite, the name and the counter text, redresses the scene and plays a random animation on the
 * actor with id 10. Confirming sends the chosen icon id to the server and then records guide 203.
 * Only after both calls succeed does it reload the secretary cloths, close this screen and open
 * GuideStep2_4.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using DG.Tweening;
using GFDataCenter;

/// <summary>
/// 生涯开始
/// </summary>
public class GuideStep2_3 : GuideChangJing {
    /// <summary>
    /// The two arrays are parallel: actionsTime[i] is the duration passed for actions[i], so they
    /// must keep the same length and order.
    /// </summary>
    private string[] actions = new string[] { "WeiZi", "JiaYou", "GuZhang", "XuanZhuan" };

    private float[] actionsTime = new float[] { 2, 2, 2, 1.31f };

    [SerializeField]
    private Button goForwardButton_;

    [SerializeField]
    private Button goBackButton_;

    [SerializeField]
    private Image teamLogoIcon_;

    [SerializeField]
    private Text teamLogoText_;

    [SerializeField]
    private Button changeCardButton_;

    [SerializeField]
    private Text homeText_;

    [SerializeField]
    private Text guestText_;

    [SerializeField]
    private Text numberCount_;

    private SocietyIcon societyIcon_;

    private SocietyIcon[] societyIcons;

    /// <summary>
    /// This index into societyIcons wraps around at both ends.
    /// </summary>
    private int currentIndex_;


    // Use this for initialization
    void Start()
    {
        this.goForwardButton_.onClick.AddListener(goForwardClick);

        this.goBackButton_.onClick.AddListener(goBackClick);

        this.changeCardButton_.onClick.AddListener(changeCard);

        currentIndex_ = 0;

        // The table must not be empty, because index 0 is read at once.
        this.societyIcons = CCEntityFactory.createBySource<SocietyIcon>();

        this.societyIcon_ = this.societyIcons[currentIndex_];

        loadInfo();

        changeDressing();

        homeText_.gameObject.SetActive(false);
        guestText_.gameObject.SetActive(false);
        openCloseEyes = true;
        var actor = babyFace_.FirstOrDefault(a => a.id == 10);
        StartCoroutine(exeAnimator("DaiJi", 0, 0, actor));

    }

    private void loadInfo()
    {
        // This is written to the player club before changeDressing runs, and every path keeps that
        // order.
        GM.current.playerClub.secretaryClothId = societyIcon_.secretaryClothId;
        this.teamLogoIcon_.sprite = CMM.current.ui.createSprite<CardJersey>(this.societyIcon_.jerseyId);
        this.teamLogoText_.text = this.societyIcon_.name;

        // For example, index 0 of a five-entry table shows "1/5".
        numberCount_.text = (currentIndex_ + 1) + "/" + this.societyIcons.Length;
    }

    private void goForwardClick()
    {

        CMM.current.playSoundEffect("Audio/hitButton");

        // The index moves forward and wraps from the last entry back to 0. With three entries: 0,
        // 1, 2, 0.
        if (currentIndex_ < this.societyIcons.Length - 1)
        {
            currentIndex_++;
        }
        else if (currentIndex_ == this.societyIcons.Length - 1)
        {
            currentIndex_ = 0;
        }

        this.societyIcon_ = this.societyIcons[currentIndex_];

        loadInfo();

        changeDressing();

        refreshAnimator();
    }

    /// <summary>
    /// 刷新动作
    /// </summary>
    public void refreshAnimator()
    {
        // The int overload of Random.Range excludes its upper bound, so this yields 0 to 3.
        int index = UnityEngine.Random.Range(0, actions.Length);
        var actor = babyFace_.FirstOrDefault(a => a.id == 10);
        StartCoroutine(exeAnimator(actions[index], actionsTime[index], 0, actor));
    }

    private void goBackClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // With a single entry the second condition is false, and index 0 maps to Length - 1 = 0,
        // so the index stays put.
        if (currentIndex_ > 0 && societyIcons.Length - 1 != 0)
        {
            currentIndex_--;
        }
        else if (currentIndex_ == 0)
        {
            // Going back from the first entry wraps to the last one. With three entries: 0 becomes
            // 2.
            currentIndex_ = this.societyIcons.Length - 1;
        }

        this.societyIcon_ = this.societyIcons[currentIndex_];

        loadInfo();

        changeDressing();

        refreshAnimator();
    }

    private void changeCard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(changeCardClick());
    }

    private IEnumerator changeCardClick()
    {
        ReviseClubClothIdWrapper rcciw = new ReviseClubClothIdWrapper();

        rcciw.societyIconId = this.societyIcon_.id;

        // The club cloth change must succeed first. On an error, guide 203 is not recorded and the
        // screen stays open.
        yield return StartCoroutine(rcciw.sync());

        if (rcciw.hasServerError)
        {
            yield break;
        }
        rcciw.syncToMemory();
        yield return new WaitForEndOfFrame();

        // This runs only after syncToMemory and one frame's wait.
        zhujiemian.current.choose3DGirl();

        //创建角色套装兑奖
        GuideNotForceWrapper guideWrapper = new GuideNotForceWrapper();
        guideWrapper.guideIds = "" + 203;
        yield return StartCoroutine(guideWrapper.sync());

        if (guideWrapper.hasServerError)
        {
            yield break;
        }
        guideWrapper.syncToMemory();


        // The cloths are reloaded locally after both server calls have been applied to memory.
        GM.current.playerClub.initSecretaryClothsLocal();

        UIExtend.CCClose(this.transform, true);
        CMM.current.ui.show<GuideStep2_4>();
        yield return new WaitForEndOfFrame();
    }
}
