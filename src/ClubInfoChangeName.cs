/*
 * Runs the club-rename dialog, and keeps the LeagueMatchPage component disabled while it is open.
 * That page is re-enabled on cancel or after a successful rename. On start the dialog builds
 * twenty prefix-plus-suffix candidate names and sends them to the server through
 * checkoutClubNameWrapper. The random button then steps through the arrClubName list the wrapper
 * holds, and fetches a fresh batch when it runs out. Confirm checks the diamond balance, then
 * length, spaces and forbidden characters, before sending the new name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ClubInfoChangeName : CCMaskBehaviour
{
    [SerializeField] protected InputField nameText_;
    [SerializeField] protected Text inputText_;
    [SerializeField] protected Button confirmButton_;
    [SerializeField] protected Button cancelButton_;
    [SerializeField] protected Button randomButton_;

    /// <summary>
    /// Index of the next name in arrClubName to show; it goes back to zero after a fresh batch is
    /// synced.
    /// </summary>
    private int hitNumber = 0;
    private CheckoutClubNameWrapper checkoutClubNameWrapper;

    protected LeagueMatchPage leagueMatchPage_;

    private bool busy;

    void Awake()
    {
        confirmButton_.onClick.AddListener(confirmButtonClick);
        cancelButton_.onClick.AddListener(cancelButtonClick);
        randomButton_.onClick.AddListener(randomButtonClick);

        // Find must locate an active object with this name carrying a LeagueMatchPage, or this
        // line throws.
        leagueMatchPage_ = GameObject.Find("LeagueMatchPage").GetComponent<LeagueMatchPage>();
        leagueMatchPage_.enabled = false;
    }

    private IEnumerator Start()
    {
        checkoutClubNameWrapper = new CheckoutClubNameWrapper();
        var tmp = CCEntityFactory.createBySource<RandomName>();
        // RandomName rows of type 1 give prefixes and rows of type 2 give suffixes. Both arrays
        // must be non-empty, because Random.Range(0, 0) returns 0 and indexing an empty array
        // throws.
        var prefix = tmp.Where(a => a.type == 1).ToArray();
        var suffix = tmp.Where(a => a.type == 2).ToArray();

        var tmpStrs = new string[20];
        for (var i = 0; i < 20; i++)
        {
            var tmpS = prefix[UnityEngine.Random.Range(0, prefix.Length)].word;
            var tmpE = suffix[UnityEngine.Random.Range(0, suffix.Length)].word;
            var str = tmpS + tmpE;
            tmpStrs[i] = str;
        }

        checkoutClubNameWrapper.randomNames = tmpStrs;
        yield return StartCoroutine(checkoutClubNameWrapper.sync());
        if (checkoutClubNameWrapper.hasServerError) yield break;
        checkoutClubNameWrapper.syncToMemory();
    }

    protected void cancelButtonClick()
    {
        StartCoroutine(OnCancelButtonClick());

        leagueMatchPage_.enabled = true;
    }

    protected IEnumerator OnCancelButtonClick()
    {
        UIExtend.CCClose(transform);
        CMM.current.ui.show<ClubInfoBoard>();
        yield return new WaitForEndOfFrame();
    }

    protected void confirmButtonClick()
    {
        StartCoroutine(OnConfirmButtonClick());
    }

    protected IEnumerator OnConfirmButtonClick()
    {
        if (nameText_.text == "")
        {
            CMM.current.ui.showSingletonMessage("未输入新俱乐部名称！", 1.5f);
            yield break;
        }

        // A balance of at least 100 diamonds is checked before any name validation; with less,
        // only the top-up prompt appears and nothing is sent.
        if (GM.current.playerClub.diamond >= 100)
        {
            // Each character in this CJK range is replaced by two asterisks, so it counts as two.
            // The limit of 10 therefore allows 5 such characters or 10 others: 5 CJK characters
            // give length 10 and pass, while 6 give 12 and are rejected.
            Regex rex = new Regex("[一-龥]");
            var tmpText = nameText_.text;
            tmpText = rex.Replace(tmpText, "**");
            if (tmpText.Length > 10)
            {
                CMM.current.ui.showSingletonMessage(l.localize("俱乐部名称长度最大为5个字，请重新输入！"), 1.5f);
                yield break;
            }
            else if (nameText_.text.Contains(" "))
            {
                CMM.current.ui.show<ClubInfoNameWarning>();
                yield break;
            }
            else
            {
                // forbid stays true only when the name contains none of the ForbidClubName
                // characters, and only then is the rename sent.
                var forbid = true;
                var allCharacters = CCEntityFactory.createBySource<ForbidClubName>();
                for (int i = 0, _count = allCharacters.Length; i < _count; i++)
                {
                    if (nameText_.text.Contains(allCharacters[i].character))
                    {
                        forbid = false;
                        break;
                    }
                }

                if (forbid)
                {
                    var wrapper = new ClubInfoWrapper();
                    wrapper.changeName = nameText_.text;

                    yield return StartCoroutine(wrapper.sync());
                    if (wrapper.hasServerError) yield break;
                    // The page is re-enabled and the dialog closed only after an error-free reply;
                    // on a server error the dialog stays open.
                    wrapper.syncToMemory();
                    leagueMatchPage_.enabled = true;
                    UIExtend.CCClose(transform);
                }
                else
                {
                    CMM.current.ui.show<ClubInfoNameWarning>();
                }
            }
        }
        else
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
        }

        yield return new WaitForEndOfFrame();
    }

    protected void randomButtonClick()
    {
        StartCoroutine(OnRandomButtonClick());
    }

    protected IEnumerator OnRandomButtonClick()
    {
        // busy stops overlapping presses from showing names or starting a second refill while one
        // is in flight.
        if (busy) yield break;
        busy = true;
        // Presses before the wrapper has filled arrClubName show nothing.
        if (checkoutClubNameWrapper.arrClubName != null)
        {
            CMM.current.playSoundEffect("Audio/randomName");
            nameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber];
            inputText_.text = checkoutClubNameWrapper.arrClubName[hitNumber];
            hitNumber = hitNumber + 1;
            if (hitNumber == checkoutClubNameWrapper.arrClubName.Length)
            {
                // After the last name of a batch is shown, the list is dropped, and a new batch of
                // twenty is built and synced the same way as in Start.
                checkoutClubNameWrapper.arrClubName = null;
                var tmp = CCEntityFactory.createBySource<RandomName>();
                var prefix = tmp.Where(a => a.type == 1).ToArray();
                var suffix = tmp.Where(a => a.type == 2).ToArray();

                var tmpStrs = new string[20];
                for (var i = 0; i < 20; i++)
                {
                    var tmpS = prefix[UnityEngine.Random.Range(0, prefix.Length)].word;
                    var tmpE = suffix[UnityEngine.Random.Range(0, suffix.Length)].word;
                    var str = tmpS + tmpE;
                    tmpStrs[i] = str;
                }

                checkoutClubNameWrapper.randomNames = tmpStrs;
                yield return StartCoroutine(checkoutClubNameWrapper.sync());
                if (checkoutClubNameWrapper.hasServerError) yield break;
                checkoutClubNameWrapper.syncToMemory();
                hitNumber = 0;
            }
        }
        busy = false;
        yield return new WaitForEndOfFrame();
    }
}
