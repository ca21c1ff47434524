/*
 * Runs a club-naming panel. On start it requests suggested names from the server, with twenty
 * locally built names attached to the request, and puts one into the input field. The random
 * button steps through the server list and fetches a new batch once the list is used up. The
 * confirm button checks the typed name locally, saves it on the server, reports guide progress,
 * then closes the panel and opens the next guide step. Start and the random handler share
 * hitNumber and checkoutClubNameWrapper, and two flags stop each click handler's coroutine from
 * running twice at once.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GFDataCenter;

public class GameLoseGuideBoard : CCMaskBehaviour
{
    [SerializeField]
    private RectTransform contextTrans_;
    [SerializeField]
    private RectTransform clubNameBoard_;
    [SerializeField]
    protected InputField clubNameText_;
    [SerializeField]
    protected Text inputText_;
    [SerializeField]
    protected Text reBuilderText_;
    [SerializeField]
    protected Text loseText_;
    [SerializeField]
    protected Button changeClubNameButton_;
    [SerializeField]
    protected Button randomButton_;
    /// <summary>
    /// Holds the latest suggestion request. A null arrClubName means the list is absent or used up,
    /// which tells the random handler to fetch again.
    /// </summary>
    private CheckoutClubNameWrapper checkoutClubNameWrapper;
    /// <summary>
    /// Index of the next server-suggested name to show; it returns to 0 when it reaches the end of
    /// arrClubName.
    /// </summary>
    private int hitNumber;
    /// <summary>
    /// Set while a confirm request runs so repeated clicks are ignored. Every failure path clears
    /// it; after success it stays set until OnEnable.
    /// </summary>
    private bool isExeOK = false;

    IEnumerator Start()
    {
        changeClubNameButton_.onClick.AddListener(changeClubNameClick);
        randomButton_.onClick.AddListener(randomButtonClick);

        checkoutClubNameWrapper = new CheckoutClubNameWrapper();
        checkoutClubNameWrapper.randomNames = getRandomNames();

        yield return StartCoroutine(checkoutClubNameWrapper.sync());
        // On a server error the input field keeps whatever it already had.
        if (checkoutClubNameWrapper.hasServerError)
        {
            yield break;
        }
        checkoutClubNameWrapper.syncToMemory();

        if (checkoutClubNameWrapper.arrClubName != null && hitNumber < checkoutClubNameWrapper.arrClubName.Length)
        {
            clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber];
            // While the rendered text component is still empty, the name is assigned again with
            // the current index appended, and the check repeats after each frame until something
            // shows.
            while (clubNameText_.textComponent.text == "")
            {
                clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber] + hitNumber;
                yield return new WaitForEndOfFrame();
            }
            hitNumber++;
            // Example: with three suggestions, showing the third brings hitNumber to 3, so the
            // list is dropped and the index reset, and the next random click requests a new batch.
            if (hitNumber == checkoutClubNameWrapper.arrClubName.Length)
            {
                checkoutClubNameWrapper.arrClubName = null;
                hitNumber = 0;
            }
        }
        else
        {
            // Without a usable server list, the null makes the next random click fetch again, and
            // a locally built name is shown instead.
            checkoutClubNameWrapper.arrClubName = null;
            clubNameText_.text = checkoutClubNameWrapper.randomNames[hitNumber];
            while (clubNameText_.textComponent.text == "")
            {
                clubNameText_.text = checkoutClubNameWrapper.randomNames[hitNumber] + hitNumber;
                yield return new WaitForEndOfFrame();
            }
        }
    }

    public void loadData(int ourGoal, int oppGoal)
    {
    }

    protected void changeClubNameClick()
    {
        if (!isExeOK)
        {
            isExeOK = true;
            StartCoroutine(OnChangeClubNameClick());
        }
    }

    protected IEnumerator OnChangeClubNameClick()
    {
        // A name made only of spaces fails here, before the space check below.
        if (clubNameText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("俱乐部名称为空!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        // Each character in the range U+4E00–U+9FA5 becomes two asterisks, so it counts double
        // against the limit of 14. Six such characters plus two letters give 14 and pass; seven
        // plus one letter give 15 and are rejected.
        var reg = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]");
        string tmpClubName = clubNameText_.text;
        tmpClubName = reg.Replace(tmpClubName, "**");
        if (tmpClubName.Length > 14)
        {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部名称长度最大为7个字，请重新输入！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        else
        {
            if (clubNameText_.text.Contains(" "))
            {
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("输入内容不能含有空格")), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                isExeOK = false;
                yield break;
            }
            var namebool = true;
            // The name is rejected if it contains any configured forbidden substring.
            ForbidClubName[] forbidClubName = CCEntityFactory.createBySource<ForbidClubName>();
            for (int i = 0, count = forbidClubName.Length; i < count; i++)
            {
                if (clubNameText_.text.Contains(forbidClubName[i].character))
                {
                    namebool = false;
                    break;
                }
            }
            if (namebool == true)
            {
                // The name is stored on the local club here, before the server request below.
                GM.current.playerClub.name = clubNameText_.text;
            }
            else
            {
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("输入内容包含不文明字符!或不能识别符号")), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                isExeOK = false;
                yield break;
            }
        }
        // Saves the name on the server. Guide step "201" is reported only after this succeeds, and
        // the panel closes only after both requests succeed.
        CreateClubNameWrapper wrapper = new CreateClubNameWrapper();
        wrapper.clubName = clubNameText_.text;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        wrapper.syncToMemory();

        GuideNotForceWrapper noteWrapper = new GuideNotForceWrapper();
        noteWrapper.guideIds = "201";
        yield return StartCoroutine(noteWrapper.sync());
        if (noteWrapper.hasServerError)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        noteWrapper.syncToMemory();

        // Closes this board, opens the next guide step, then starts the IM login.
        transform.CCClose(true);
        CMM.current.ui.show<GuideStep2_3>();
        GM.current.im.gtImLogin();
        // The guide task is sent only when the club is not in reset state.
        if (!GM.current.playerClub.getResetState())
        {
            GM.current.SendGuideTaskId("俱乐部名称确定完成");
            string localCombinedKey = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.getCuid(), CMM.current.server.id);
        }
    }

    protected void randomButtonClick()
    {
        StartCoroutine(OnRandomButtonClick());
    }

    /// <summary>
    /// Builds twenty names, each a random type-1 word followed by a random type-2 word, so both
    /// types need at least one entry. Random.Range with integers excludes its upper bound, so every
    /// index stays inside its array.
    /// </summary>
    protected string[] getRandomNames()
    {
        RandomName[] surnames = CCEntityFactory.createBySource<RandomName>();
        RandomName[] isfront = surnames.Where(a => a.type == 1).ToArray();
        RandomName[] isBehind = surnames.Where(a => a.type == 2).ToArray();
        string[] names = new string[20];
        for (int i = 0; i < 20; i++)
        {
            string a = isfront[UnityEngine.Random.Range(0, isfront.Length)].word;
            string b = isBehind[UnityEngine.Random.Range(0, isBehind.Length)].word;
            string all = a + b;
            names[i] = all;
        }
        return names;
    }

    /// <summary>
    /// Keeps the random handler from overlapping itself while a request or a frame wait is pending.
    /// </summary>
    private bool busy = false;

    protected IEnumerator OnRandomButtonClick()
    {
        if (busy)
        {
            yield break;
        }
        busy = true;
        // A null list means no batch is held, so a new one is requested. Otherwise the next stored
        // name is shown without a server call.
        if (checkoutClubNameWrapper.arrClubName == null)
        {
            CMM.current.playSoundEffect("Audio/randomName");
            checkoutClubNameWrapper = new CheckoutClubNameWrapper();
            checkoutClubNameWrapper.randomNames = getRandomNames();

            yield return StartCoroutine(checkoutClubNameWrapper.sync());
            if (checkoutClubNameWrapper.hasServerError)
            {
                busy = false;
                yield break;
            }
            checkoutClubNameWrapper.syncToMemory();

            if (checkoutClubNameWrapper.arrClubName != null && hitNumber < checkoutClubNameWrapper.arrClubName.Length)
            {
                clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber];
                while (clubNameText_.textComponent.text == "")
                {
                    clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber] + hitNumber;
                    yield return new WaitForEndOfFrame();
                }
                hitNumber++;
                if (hitNumber == checkoutClubNameWrapper.arrClubName.Length)
                {
                    checkoutClubNameWrapper.arrClubName = null;
                    hitNumber = 0;
                }
            }
            else
            {
                checkoutClubNameWrapper.arrClubName = null;
                clubNameText_.text = checkoutClubNameWrapper.randomNames[hitNumber];
                while (clubNameText_.textComponent.text == "")
                {
                    clubNameText_.text = checkoutClubNameWrapper.randomNames[hitNumber] + hitNumber;
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        else
        {
            if (hitNumber < checkoutClubNameWrapper.arrClubName.Length)
            {
                CMM.current.playSoundEffect("Audio/randomName");

                clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber];
                while (clubNameText_.textComponent.text == "")
                {
                    clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber] + hitNumber;
                    yield return new WaitForEndOfFrame();
                }
                hitNumber++;
                if (hitNumber == checkoutClubNameWrapper.arrClubName.Length)
                {
                    checkoutClubNameWrapper.arrClubName = null;
                    hitNumber = 0;
                }
            }
            else
            {
                // When hitNumber is already past the end, this click shows no name and only resets
                // the state, so the following click fetches a new batch.
                checkoutClubNameWrapper.arrClubName = null;
                hitNumber = 0;
            }
        }
        busy = false;
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Re-enabling the board makes the confirm button usable again.
    /// </summary>
    void OnEnable()
    {
        isExeOK = false;
    }
}
