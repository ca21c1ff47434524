/*
 * Shows a sequence of guide dialogue lines from the GuideState table, one per tap on a
 * hand-position button, and when the lines run out it performs a follow-up chosen by the first
 * guide id. loadData stores the ids and shows the first line. Each tap goes through click to
 * refreshId, which fills the texts, plays an optional voice clip and moves currentIndex on. The
 * tap after the last line starts OnHandPosClick. Most follow-ups report a group of ids to the
 * server through updateToServer, clear the player club's LockNoForceGuide flag and close the
 * panel, and some then open another guide screen. Start separately places the worn assistant
 * jersey model under role3D.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;

/// <summary>
/// Subclasses can override refreshId, click and the follow-up coroutine; currentIndex always points
/// at the next id to display, not the one on screen.
/// </summary>
public class GuideCommunitySpeak : CCMaskBehaviour {
    [SerializeField] protected Button handPosButton_;
    [SerializeField] protected Text context_;
    [SerializeField] protected Text name_;
    public int[] guideIds_ = new int[0];
    /// <summary>
    /// -1 until loadData receives at least one id; afterwards it is the index of the next id to
    /// show, and it ends at guideIds_.Length + 1 once the follow-up has started.
    /// </summary>
    public int currentIndex = -1;
    /// <summary>
    /// Every GuideState row, loaded once in Awake and searched by id in refreshId.
    /// </summary>
    protected GuideState[] guideStates_;

    [SerializeField]
    protected UnityEngine.Transform role3D;
    private AssistantJersey assistantJersey;
    private GameObject real3DBallerObj_;
    public BtnPVP btnPVP;
    public BtnWarmUp btnWarmUp;
    public BtnTopspeed btnTopspeed;
    public BtnLeagueCup btnLeagueCup;
    public BtnQualifing btnQualifing;

    protected void Awake () {
        handPosButton_.onClick.AddListener (click);
        guideStates_ = CCEntityFactory.createBySource<GuideState> ();
    }

    private void Start () {
        // Without a loadable model, or without a worn jersey, no 3D character is shown and Start
        // does nothing else.
        if (!GM.current.playerClub.CanLoadAssistantJerseyModel) {
            return;
        }
        assistantJersey = GM.current.playerClub.GetWearAssistantJersey;
        if (assistantJersey == null) {
            return;
        }
        string path = "Prefabs/DressingGirl/" + assistantJersey.modelName;
        string objName = (assistantJersey.modelName + "(Clone)");

        // Asks the object pool for an instance under its clone name, giving the prefab path to
        // load from, parented under role3D.
        real3DBallerObj_ = GM.current.objectPool.pop (objName, path, role3D.transform);
        real3DBallerObj_.layer = LayerMask.NameToLayer ("UI");
        // GetComponentsInChildren includes the root, so every transform in the model hierarchy
        // ends up on the UI layer.
        var children = real3DBallerObj_.GetComponentsInChildren<Transform>();
        foreach(var item in children)
        {
            item.gameObject.layer = LayerMask.NameToLayer("UI");
        }
        if (real3DBallerObj_ != null) {
            // Applies the worn jersey to the model through its girlClothChose component.
            real3DBallerObj_.GetComponent<girlClothChose> ().changeCloth (assistantJersey, 0);
        }
    }

    /// <summary>
    /// Replaces the id list and shows the first line at once. Example: loadData(205, 206) sets
    /// currentIndex to 0, refreshId shows 205 and leaves the index at 1; the next tap shows 206
    /// (index 2), and the tap after that starts OnHandPosClick. With no ids the index is left as it
    /// was, so a panel that was never loaded stays at -1 and shows nothing.
    /// </summary>
    public void loadData (params int[] guideIds) {
        guideIds_ = guideIds;
        if (guideIds_.Length >= 1) {
            currentIndex = 0;
        }
        refreshId ();
    }

    protected virtual void refreshId () {
        if (currentIndex != -1) {
            // Looks up the row for the id at currentIndex; its fields are read below without a
            // null check, so every id passed to loadData needs a row in the table.
            GuideState guideState = guideStates_.FirstOrDefault (a => a.id == guideIds_ [currentIndex]);
            if (context_ != null) {
                context_.text = guideState.context;
                // The voice clip is optional; when set, it is played from Audio/BabyAudio/.
                if (guideState.voice != null) {
                    string path = "Audio/BabyAudio/" + guideState.voice;
                    CMM.current.PlaySoundEffectBaby (path);
                }

                // For these two ids the context is a format string whose {0} is filled with
                // freeFirstDiamonDrawCard from the per-account local disk record, keyed by channel
                // id, area id and account id; if no record loads, the unformatted text set above
                // stays.
                if (guideState.id == 5130 || guideState.id == 112) {
                    var LD = DiskDataFactory.createFromDisk<UserLocalDiskData> (string.Format ("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_" + "UserLocalDiskData");
                    if (LD != null) {
                        context_.text = string.Format (guideState.context, LD.freeFirstDiamonDrawCard);
                    }
                }
            }
            if (name_ != null) {
                name_.text = guideState.name;
            }
            // Advancing only after display is what keeps currentIndex on the next id rather than
            // the shown one.
            currentIndex++;
        }
    }

    /// <summary>
    /// Each tap has one of three outcomes. While lines remain, it shows the next one. On the first
    /// tap after the last line, it moves the index past Length and starts the follow-up. Any later
    /// tap does nothing, so click starts the follow-up at most once.
    /// </summary>
    protected virtual void click () {
        if (currentIndex <= guideIds_.Length - 1) {
            refreshId ();
        } else if (currentIndex == guideIds_.Length) {
            currentIndex++;
            StartCoroutine (OnHandPosClick ());
        }
    }

    /// <summary>
    /// Only guideIds_[0] selects the follow-up, and at most one branch below matches it; an
    /// unmatched first id just waits a frame. The 205 branch ends right after closing, while the
    /// others fall through the remaining checks. The branches for 560, 564, 540, 548 and 1601 make
    /// no server call.
    /// </summary>
    protected IEnumerator OnHandPosClick () {
        if (guideIds_ [0] == 205) {

            yield return StartCoroutine (updateToServer ("205,206"));
            CMM.current.ui.show<GuideStep3_1> ();
            transform.CCClose ();
            yield return new WaitForEndOfFrame ();
            yield break;
        }
        if (guideIds_ [0] == 560) {
            CMM.current.ui.show<GuideSpeakRenWu1> ();
            transform.CCClose ();
        }
        if (guideIds_ [0] == 564) {
            CMM.current.ui.show<GuideSpeakRenWu11> ();
            transform.CCClose ();
        }
        if (guideIds_ [0] == 540) {
            transform.CCClose ();
            // Marks 540 closed before asking about 541, so MainToLeft opens only when 541 no
            // longer needs guiding.
            GM.current.playerClub.closeGuide(540);
			if(!GM.current.playerClub.needGuide(541)){
				CMM.current.ui.show<MainToLeft> ();
			}
        }

        if (guideIds_ [0] == 520) {
            yield return StartCoroutine (updateToServer ("520,521"));
            GM.current.playerClub.closeGuide (520);
            // Once 530 no longer needs guiding, the next screen depends on whether a MyTeamPage
            // sits under the same parent: LeftToMain if so, otherwise GuideStep5_30.
            if (!GM.current.playerClub.needGuide (530)) {
                if (transform.parent.GetComponentInChildren<MyTeamPage>() != null) {
                    CMM.current.ui.show<LeftToMain> ();
                } else {
                    CMM.current.ui.show<GuideStep5_30> ();
                }
            }
            transform.CCClose ();
        }
        if (guideIds_ [0] == 574) {
            yield return StartCoroutine (updateToServer("572,573,574"));
            // Most branches clear the player club's LockNoForceGuide flag only after the sync
            // coroutine has returned.
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 576) {
            yield return StartCoroutine (updateToServer("576"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 401) {
            yield return StartCoroutine (updateToServer("401,402,403"));
            GM.current.playerClub.LockNoForceGuide = false;
            CMM.current.ui.show<MainToLeft> ();
            transform.CCClose ();
        }

        if (guideIds_ [0] == 5105) {
            yield return StartCoroutine (updateToServer("5105,5106,5107"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 5130) {
            yield return StartCoroutine (updateToServer("5130,5131"));
            GM.current.playerClub.LockNoForceGuide = false;
            CMM.current.ui.show<MainToLeft> ();
            transform.CCClose ();
        }

        if (guideIds_ [0] == 5144) {
            yield return StartCoroutine (updateToServer("5144"));
            CMM.current.ui.show<leagueRaceTableBoard> ();
            transform.CCClose ();
        }

        if (guideIds_ [0] == 5150) {
            yield return StartCoroutine (updateToServer("5150,5151"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }


        if (guideIds_ [0] == 701) {
            yield return StartCoroutine (updateToServer("701"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1101) {
            yield return StartCoroutine (updateToServer("1101"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1201) {
            yield return StartCoroutine (updateToServer("1201"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1301) {
            yield return StartCoroutine (updateToServer("1301"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1701) {
            yield return StartCoroutine (updateToServer ("1701"));
            GM.current.playerClub.LockNoForceGuide = false;
            // Besides closing, the 1701, 901, 801 and 1001 branches play the first-time effect on
            // their mode button, so btnLeagueCup, btnPVP, btnWarmUp and btnTopspeed must be
            // assigned wherever those ids are used.
            btnLeagueCup.showFirstFx ();
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1703) {
            yield return StartCoroutine (updateToServer ("1703"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 901) {
            yield return StartCoroutine (updateToServer ("901"));
            GM.current.playerClub.LockNoForceGuide = false;
            btnPVP.showFirstFx ();
            transform.CCClose ();
        }

        if (guideIds_ [0] == 903) {
            yield return StartCoroutine (updateToServer ("903"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 801) {
            yield return StartCoroutine (updateToServer ("801"));
            GM.current.playerClub.LockNoForceGuide = false;
            btnWarmUp.showFirstFx ();
            transform.CCClose ();
        }

        if (guideIds_ [0] == 803) {
            yield return StartCoroutine (updateToServer ("802,803,804"));
            // After 802 to 804 are reported, guide 804 is reset in the club, and the next speech
            // panel opens once this one closes.
            GM.current.playerClub.resetGuide (804);
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
            CMM.current.ui.show <GuideSpeakHuangJinSai3>();
        }

        if (guideIds_ [0] == 1001) {
            yield return StartCoroutine (updateToServer ("1001"));
            GM.current.playerClub.LockNoForceGuide = false;
            btnTopspeed.showFirstFx ();
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1003) {
            yield return StartCoroutine (updateToServer ("1003"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 2103) {
            yield return StartCoroutine (updateToServer ("2103"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 702) {
            yield return StartCoroutine (updateToServer ("702"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1501) {
            yield return StartCoroutine (updateToServer ("1501"));
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1401) {
            yield return StartCoroutine (updateToServer ("1401"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1801) {
            yield return StartCoroutine (updateToServer ("1801"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1901) {
            yield return StartCoroutine (updateToServer ("1901,1902"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 548) {
            transform.CCClose ();
            GM.current.playerClub.needGuide (548);
        }

        if (guideIds_ [0] == 1601) {
            // 1601 is closed only locally, and the state of 1602 decides whether the level-up
            // follow-up panel opens.
            GM.current.playerClub.closeGuide (1601);
            GM.current.playerClub.LockNoForceGuide = false;
            if (!GM.current.playerClub.needGuide (1602)) {
                CMM.current.ui.show<GuideSpeakBallerLevelUp2> ();
            }
            transform.CCClose ();
        }

        if (guideIds_ [0] == 1605) {
            // The 1605 branch reports the whole 1601 to 1605 group and, like 5144 and 1501, leaves
            // LockNoForceGuide unchanged.
            yield return StartCoroutine (updateToServer ("1601,1602,1603,1604,1605"));
            transform.CCClose ();
        }
        if (guideIds_ [0] == 2201) {
            yield return StartCoroutine (updateToServer ("2201,2202"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }
        if (guideIds_ [0] == 2301) {
            yield return StartCoroutine (updateToServer ("2301"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 2401) {
            yield return StartCoroutine (updateToServer ("2401"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 2701) {
            yield return StartCoroutine (updateToServer ("2701"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        if (guideIds_ [0] == 2801) {
            yield return StartCoroutine (updateToServer ("2801"));
            GM.current.playerClub.LockNoForceGuide = false;
            transform.CCClose ();
        }

        yield return new WaitForEndOfFrame ();
    }

    /// <summary>
    /// Sends the comma-separated ids through a GuideNotForceWrapper and copies the result into
    /// memory only when the server reported no error. A server error just ends this coroutine, and
    /// the caller continues with its next step either way.
    /// </summary>
    private IEnumerator updateToServer (string ids) {
        GuideNotForceWrapper wrapper = new GuideNotForceWrapper ();
        wrapper.guideIds = ids;
        yield return StartCoroutine (wrapper.sync ());
        if (wrapper.hasServerError) {
            yield break;
        }
        wrapper.syncToMemory ();
        yield return new WaitForEndOfFrame ();
    }
}
