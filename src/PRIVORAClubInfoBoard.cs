/*
 * Drives a club information panel. On its first frame it fills the name, level, experience and
 * account fields from the current player club and wires the panel's buttons. It then redraws the
 * name and border each time the club raises a change event. Several buttons play a click sound,
 * close this panel through UIDFCExtend.PRIVORAClose and open another board from a prefab folder.
 * OnDestroy detaches the club event subscription and the button listeners added in Start.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAClubInfoBoard : PRIVORAMaskBehaviour {


    [SerializeField] protected Button clubBorderTrans_;
    [SerializeField] protected GameObject clubBorder_;
    [SerializeField] protected Text clubName_;
    [SerializeField] protected Text clubLevel_;
    [SerializeField] protected Text clubLevelUpExp_;
    [SerializeField] protected Text clubLevelLimit_;
    [SerializeField] protected Text accountId_;
    [SerializeField] protected Button changeName_;
    [SerializeField] protected Button changeClubImg_;
    [SerializeField] protected Button changeBorder_;
    [SerializeField] protected Button sysSetNoAlliance_;
    [SerializeField] protected Button noticeNoAlliance_;
    [SerializeField] protected Button redeemCodeNoAlliance_;
    [SerializeField] protected Button changeAccountButton_;
    [SerializeField] protected Button qualitySetttingButtonNoAlliance_;
    [SerializeField] protected Button phoneBindingButton_;
    [SerializeField] protected Button identityBindingButton_;

    IEnumerator Start() {
        // Club data is read only after the first frame has ended. The redraw coroutine starts only
        // when a player club exists.
        yield return new WaitForEndOfFrame();

        if (DFCGM.current.PRIVORAPlayerClub != null) {
          StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.name, DFCGM.current.PRIVORAPlayerClub.badgeId, DFCGM.current.PRIVORAPlayerClub.borderId));
        }

        changeName_.onClick.AddListener(changeNameClick);
        changeClubImg_.onClick.AddListener(changeImgClick);
        changeBorder_.onClick.AddListener(changeBorderClick);
        sysSetNoAlliance_.onClick.AddListener(sysSetClick);
        noticeNoAlliance_.onClick.AddListener(noticeClick);
        redeemCodeNoAlliance_.onClick.AddListener(redeemCodeClick);
        qualitySetttingButtonNoAlliance_.onClick.AddListener(qualitySetttingClick);

        phoneBindingButton_.onClick.AddListener(phoneBindingClick);
        identityBindingButton_.onClick.AddListener(identityBindingClick);
        // Tapping the club border runs the same sysSetClick handler as the system-setting button.
        clubBorderTrans_.onClick.AddListener(sysSetClick);

        DFCGM.current.PRIVORAPlayerClub.addEventListener(onDataChanged);

        var cls = PRIVORAEntityFactory.createBySource<PRIVORAClubLevel>();

        clubLevel_.text = DFCGM.current.PRIVORAPlayerClub.level + "";

        // Scans the level table linearly. The row whose id equals the club level fills both texts.
        // For example, level 3 with exp 120 and a matching row with levelUpExp 500 gives "120 /
        // 500". If no row matches, both texts keep their prefab values. If several rows match, the
        // last one wins.
        for(int i = 0, count = cls.Length; i < count; i++) {
            if (DFCGM.current.PRIVORAPlayerClub.level == cls[i].id) {
                clubLevelLimit_.text = cls[i].cardLevelLimit + "";
                clubLevelUpExp_.text = string.Format("{0} / {1}", DFCGM.current.PRIVORAPlayerClub.exp, cls[i].levelUpExp);
            }
        }

        accountId_.text = DFCGM.current.PRIVORAPlayerClub.id + "";
        // The account-switch and phone-binding buttons are hidden whatever the club data.
        changeAccountButton_.gameObject.SetActive(false);
        phoneBindingButton_.gameObject.SetActive(false);
    }

    void OnDestroy() {
        // Unsubscribes only while the DFCGM singleton is alive and still holds a club, so teardown
        // does not dereference a destroyed manager.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null) {
            DFCGM.current.PRIVORAPlayerClub.removeEventListener(onDataChanged);
        }
        changeName_.onClick.RemoveListener(changeNameClick);
        changeClubImg_.onClick.RemoveListener(changeImgClick);
        changeBorder_.onClick.RemoveListener(changeBorderClick);
        sysSetNoAlliance_.onClick.RemoveListener(sysSetClick);
        noticeNoAlliance_.onClick.RemoveListener(noticeClick);
        redeemCodeNoAlliance_.onClick.RemoveListener(redeemCodeClick);
        qualitySetttingButtonNoAlliance_.onClick.RemoveListener(qualitySetttingClick);

    }

    void onDataChanged() {
        reload();
    }

    /// <summary>
    /// Called for each club change event. It rereads the name, badge and border from the club, so
    /// the panel shows the latest values.
    /// </summary>
    protected void reload() {
        StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.name, DFCGM.current.PRIVORAPlayerClub.badgeId, DFCGM.current.PRIVORAPlayerClub.borderId));
    }

    /// <summary>
    /// A null name skips both the name text and the border redraw. The border is loaded under
    /// clubBorderTrans_ using the club's current borderId, not the border argument. The badge
    /// argument is passed through as given.
    /// </summary>
    protected IEnumerator reload(string changeName, int badge, int border) {
        if (changeName != null) {
            clubName_.text = changeName;
            DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId, badge, clubBorderTrans_.transform, PRIVORAMatchType.None);
        }
        yield break;
    }

    protected void changeNameClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnChangeNameButtonClick());
    }

    protected IEnumerator OnChangeNameButtonClick() {
        UIDFCExtend.PRIVORAClose(transform, true);
        CMM.current.ui.show<PRIVORAClubInfoChangeName>("Prefabs/UI/ClubInfo/");
        yield return new WaitForEndOfFrame();
    }

    protected void changeImgClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnChangeImgButtonClick(DFCGM.current.PRIVORAPlayerClub.badges));
    }

    /// <summary>
    /// The club's badge ids are handed to the newly shown chooser via loadData, after this panel is
    /// closed.
    /// </summary>
    protected IEnumerator OnChangeImgButtonClick(int[] badges) {
        UIDFCExtend.PRIVORAClose(transform, true);

        CMM.current.ui.show<PRIVORAClubInfoChooseImg>("Prefabs/UI/ClubInfo/").loadData(badges);
        yield return new WaitForEndOfFrame();
    }

    protected void changeBorderClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnChangeBorderButtonClick(DFCGM.current.PRIVORAPlayerClub.borders));
    }

    protected IEnumerator OnChangeBorderButtonClick(int[] borders) {
        UIDFCExtend.PRIVORAClose(transform, true);
        yield return new WaitForEndOfFrame();
    }

    protected void sysSetClick() {
        StartCoroutine(lineupClickValue());
    }

    /// <summary>
    /// Sums each card's ability for the lineup formation at the card's slot index, then multiplies
    /// by 7. For example, values 10, 20 and 30 give 60 × 7 = 420. An empty array gives 0.
    /// </summary>
    int getLineupCardsAbillity(PRIVORACard[] cards) {
        return cards.Select((a, i) => a.getAbilityValueByFormation(DFCGM.current.PRIVORAPlayerClub.lineup.formation, i)).Sum() * 7;
    }

    IEnumerator lineupClickValue() {
        yield return new WaitForEndOfFrame();
    }

    protected void noticeClick() {
        UIDFCExtend.PRIVORAClose(transform, true);
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORALoginNoticeBoard>("Prefabs/UI/ClubInfo/");
    }

    protected void redeemCodeClick() {
        UIDFCExtend.PRIVORAClose(transform, true);
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORARedeemCodeBoard>("Prefabs/UI/ClubInfo/");
    }

    protected void changeAccountClick() {
    }

    protected void qualitySetttingClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The settings board is shown with showPRIVORAScale before this panel closes. The other
        // handlers close first and then show.
        CMM.current.ui.showPRIVORAScale<PRIVORASetBoard>("Prefabs/UI/Set/");
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    IEnumerator GetAccountInfo()
    {
        yield break;
    }

    protected void phoneBindingClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Closes the panel without opening any binding board.
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    protected void identityBindingClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
    }
}
