/*
 * Runs the step-by-step guide overlays. Some components poll the player club's guide state every
 * frame and close or destroy themselves once their step is passed. Others show a pointing finger
 * that slides toward a target image on an endless loop. The name board asks the server for club
 * name suggestions, seeding the request with 20 locally built random names, and lets the dice
 * button cycle through them. It then validates the chosen name locally, saves it on the server,
 * reports guide 1 as done and opens the badge board. Several classes here have no behaviour of
 * their own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// Shows a finger that slides repeatedly toward targetPosImg, and removes its whole GameObject once
/// guide step GuideFetter10410 is passed.
/// </summary>
public class PRIVORAGuideFetter10410 : MonoBehaviour
{
    public GameObject finger_;
    public GameObject targetPosImg;

    IEnumerator Start()
    {
        // Counts down with unscaledDeltaTime, so the half-second delay still elapses when
        // Time.timeScale is 0, unlike the WaitForSeconds used by the other finger classes.
        float waitTime = 0.5f;
        while (waitTime > 0f)
        {
            waitTime -= Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Only finger_ is checked. When it is set, targetPosImg and the finger's parent are used
        // directly, so both must exist.
        if (finger_ != null)
        {
            finger_.SetActive(true);
            // The world position is captured once. Each loop slides toward the target for 2
            // seconds, then jumps straight back here, and this repeats indefinitely.
            Vector3 oldPos = finger_.transform.position;
            // The target is converted into the space of the finger's parent, as CCMoveTo moves the
            // finger's local position.
            Vector3 pos = finger_.transform.parent.InverseTransformPoint(targetPosImg.transform.position);
            finger_.transform.runAction(new CCRepeatForever(new CCSequence(
                new CCMoveTo(pos, 2f),
                new CCCallFunc(() =>
                {
                    finger_.transform.position = oldPos;
                }))));
        }
    }

    void Update()
    {
        // Checked every frame. DestroyImmediate removes the GameObject within this same frame.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10410))
        {
            Object.DestroyImmediate(gameObject);
        }
    }
}

/// <summary>
/// Closes its own transform through PRIVORAClose on the first frame that guide step
/// GuideFetter10416 reports as passed; the 10417 class below does the same for its own step.
/// </summary>
public class PRIVORAGuideFetter10416 : MonoBehaviour
{
    void Update()
    {
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10416))
        {
            UIDFCExtend.PRIVORAClose(transform);
        }
    }
}

public class PRIVORAGuideFetter10417 : MonoBehaviour
{
    void Update()
    {
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10417))
        {
            UIDFCExtend.PRIVORAClose(transform);
        }
    }
}

public class PRIVORAGuideNameBoard : PRIVORAMaskBehaviour
{
    /// <summary>
    /// Builds 20 candidates, each joining a random type 1 word with a random type 2 word, so
    /// duplicates are possible. Both word groups must be non-empty for the indexing to succeed.
    /// </summary>
    protected string[] getRandomNames()
    {
        PRIVORARandomName[] randomNames = PRIVORAEntityFactory.createBySource<PRIVORARandomName>();
        PRIVORARandomName[] first_ = randomNames.Where(n => n.type == 1).ToArray();
        PRIVORARandomName[] second_ = randomNames.Where(n => n.type == 2).ToArray();
        string[] result = new string[20];
        for (int i = 0; i < 20; ++i)
        {
            string first = first_[Random.Range(0, first_.Length)].word;
            string second = second_[Random.Range(0, second_.Length)].word;
            string name = first + second;

            result[i] = name;
        }
        return result;
    }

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
    [SerializeField]
    protected Image diceAnim;

    /// <summary>
    /// Holds the latest server response. arrClubName is the list the dice button cycles through;
    /// setting it to null makes the next dice click fetch a fresh batch.
    /// </summary>
    private PRIVORACheckoutClubNameWrapper checkoutClubNameWrapper;
    /// <summary>
    /// Index of the next entry of arrClubName to show; it goes back to 0 when the list is used up.
    /// </summary>
    private int hitNumber;
    /// <summary>
    /// Set while a submit is running, so repeated clicks start only one OnChangeClubNameClick. It
    /// is cleared on every failure path and in OnEnable.
    /// </summary>
    private bool isExeOK;

    IEnumerator Start()
    {
        diceAnim.gameObject.SetActive(false);
        changeClubNameButton_.onClick.AddListener(changeClubNameClick);
        randomButton_.onClick.AddListener(randomButtonClick);

        checkoutClubNameWrapper = new PRIVORACheckoutClubNameWrapper();
        // The local names travel with the request. If the server returns no usable list, the name
        // at index hitNumber of these local names is shown instead.
        checkoutClubNameWrapper.randomNames = getRandomNames();
        yield return StartCoroutine(checkoutClubNameWrapper.sync());

        if (checkoutClubNameWrapper.hasServerError)
        {
            yield break;
        }

        checkoutClubNameWrapper.syncToMemory();

        if (checkoutClubNameWrapper.arrClubName != null && hitNumber < checkoutClubNameWrapper.arrClubName.Length)
        {
            clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber];
            // Sets the text again each frame, with hitNumber appended, until the input field's
            // displayed text is non-empty. For example, name Lion at hitNumber 0 becomes Lion0.
            while (clubNameText_.textComponent.text == "")
            {

                clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber] + hitNumber.ToString();
                yield return new WaitForEndOfFrame();
            }

            // Advances through the list. With 3 names, hitNumber goes 1, 2, then 3 equals the
            // length, so the list is dropped and hitNumber resets to 0, and the next dice click
            // refetches.
            ++hitNumber;
            if (hitNumber == checkoutClubNameWrapper.arrClubName.Length)
            {
                checkoutClubNameWrapper.arrClubName = null;
                hitNumber = 0;
            }
        }
        else
        {
            // Dropping the list here makes the first dice click fetch a new batch.
            checkoutClubNameWrapper.arrClubName = null;
            clubNameText_.text = checkoutClubNameWrapper.randomNames[hitNumber];
            while (clubNameText_.textComponent.text == "")
            {

                clubNameText_.text = checkoutClubNameWrapper.randomNames[hitNumber] + hitNumber.ToString();
                yield return new WaitForEndOfFrame();
            }
        }
    }

    protected void changeClubNameClick()
    {
        if (!isExeOK)
        {
            isExeOK = true;
            StartCoroutine(OnChangeClubNameClick());
        }
    }
    /// <summary>
    /// Validates in order (empty, length, spaces, forbidden words), then makes two server calls.
    /// Every failure plays the warning sound, clears isExeOK and stops, so the player can try
    /// again. On success isExeOK stays set and the board closes.
    /// </summary>
    protected IEnumerator OnChangeClubNameClick()
    {
        if (clubNameText_.text.Trim() == "")
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("俱乐部名称为空!")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        // Each character in U+4E00 to U+9FA5 (CJK ideographs) becomes two characters, so it counts
        // double against the limit of 14. Seven ideographs give 14 and pass; eight give 16 and
        // fail, as do 15 Latin letters.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]");
        string temp = clubNameText_.text;
        temp = regex.Replace(temp, @"**");
        if (temp.Length > 14)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("俱乐部名称长度最大为7个字，请重新输入！"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        // Only the ASCII space is checked. Since the empty check trimmed just a copy, leading and
        // trailing spaces are also rejected here.
        if (clubNameText_.text.Contains(" "))
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("输入内容不能含有空格")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }

       



        // contains stays true only when the name includes none of the forbidden substrings; the
        // first match ends the scan.
        bool contains = true;
        PRIVORAForbidClubName[] forbidClubNames = PRIVORAEntityFactory.createBySource<PRIVORAForbidClubName>();
        for (int i = 0, length = forbidClubNames.Length; i < length; i++)
        {
            PRIVORAForbidClubName forbid = forbidClubNames[i];
            if (clubNameText_.text.Contains(forbid.character))
            {
                contains = false;
                break;
            }
        }
        if (contains)
        {
            // The name is written to local player data before the server has accepted it.
            DFCGM.current.PRIVORAPlayerClub.name = clubNameText_.text;
        }
        else
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("输入内容包含不文明字符!或不能识别符号")), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        PRIVORACreateClubNameWrapper createClubNameWrapper = new PRIVORACreateClubNameWrapper();
        createClubNameWrapper.clubName = clubNameText_.text;
        // If the server rejects the name, only the warning sound plays here; the local name set
        // above is left as it is.
        yield return StartCoroutine(createClubNameWrapper.sync());
        if (createClubNameWrapper.hasServerError)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        createClubNameWrapper.syncToMemory();

        // Guide id "1" is reported as done, then the local guide task is advanced. The push alias
        // uses the club id, which must already be in memory at this point.
        PRIVORAGuideNotForceWrapper guideWrapper = new PRIVORAGuideNotForceWrapper();
        guideWrapper.guideIds = "1";
        yield return StartCoroutine(guideWrapper.sync());
        if (guideWrapper.hasServerError)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            isExeOK = false;
            yield break;
        }
        guideWrapper.syncToMemory();
        DFCGM.current.SendGuideTaskId(1);
        JpushManager.current.setAlias(DFCGM.current.PRIVORAPlayerClub.id.ToString());
        CMM.current.ui.show<PRIVORAGuideClubBadgeBoard>("Prefabs/UI/Guide/");
        UIDFCExtend.PRIVORAClose(transform);
    }


    protected void randomButtonClick()
    {
        StartCoroutine(OnRandomButtonClick());
    }

    /// <summary>
    /// Dice button handler. busy blocks overlapping runs, and the dice animation replaces the
    /// button image until the half-second pause at the end. With no list in hand it fetches a new
    /// batch as Start does; otherwise it shows the next server name.
    /// </summary>
    protected IEnumerator OnRandomButtonClick()
    {
        if (busy) yield break;
        busy = true;
        randomButton_.image.enabled = false;
        diceAnim.gameObject.SetActive(true);

        if (checkoutClubNameWrapper.arrClubName == null)
        {
            CMM.current.playSoundEffect("Audio/randomName");
            checkoutClubNameWrapper = new PRIVORACheckoutClubNameWrapper();
            checkoutClubNameWrapper.randomNames = getRandomNames();
            yield return StartCoroutine(checkoutClubNameWrapper.sync());

            // On a server error the button and animation are restored at once, skipping the
            // closing pause.
            if (checkoutClubNameWrapper.hasServerError)
            {
                randomButton_.image.enabled = true;
                diceAnim.gameObject.SetActive(false);
                busy = false;
                yield break;
            }

            checkoutClubNameWrapper.syncToMemory();

            if (checkoutClubNameWrapper.arrClubName != null && hitNumber < checkoutClubNameWrapper.arrClubName.Length)
            {
                clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber];
                while (clubNameText_.textComponent.text == "")
                {
                    clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber] + hitNumber.ToString();
                    yield return new WaitForEndOfFrame();
                }

                ++hitNumber;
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

                    clubNameText_.text = checkoutClubNameWrapper.randomNames[hitNumber] + hitNumber.ToString();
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
                    clubNameText_.text = checkoutClubNameWrapper.arrClubName[hitNumber] + hitNumber.ToString();
                    yield return new WaitForEndOfFrame();
                }

                ++hitNumber;
                if (hitNumber == checkoutClubNameWrapper.arrClubName.Length)
                {
                    checkoutClubNameWrapper.arrClubName = null;
                    hitNumber = 0;
                }
            }
            else
            {
                // The index is already past the list, so the list is dropped and no name is shown
                // on this click; the next click fetches a new batch.
                checkoutClubNameWrapper.arrClubName = null;
                hitNumber = 0;
            }
        }

        yield return new WaitForSeconds(0.5f);

        randomButton_.image.enabled = true;
        diceAnim.gameObject.SetActive(false);
        busy = false;

        yield return new WaitForEndOfFrame();
        yield break;
    }

    /// <summary>
    /// Re-enabling the board allows another submit even if an earlier one stopped partway.
    /// </summary>
    private void OnEnable()
    {
        isExeOK = false;
    }

    /// <summary>
    /// Guards OnRandomButtonClick only; it is cleared on both exit paths of that coroutine.
    /// </summary>
    bool busy = false;
}

public class PRIVORAGuideQualify_1001 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_1002 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_10206 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_300 : MonoBehaviour
{
    public Transform Fx;

    protected void Awake()
    {
    }
}

public class PRIVORAGuideQualify_301 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_302 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_401 : MonoBehaviour
{
    public GameObject finger_;
    public GameObject targetPosImg;

    IEnumerator Start()
    {
        // Reports guide task 401 before the finger appears. The wait uses scaled time, so it
        // stalls while Time.timeScale is 0.
        DFCGM.current.SendGuideTaskId(401);
        yield return new WaitForSeconds(0.5f);

        if (finger_ != null)
        {
            finger_.SetActive(true);
            Vector3 oldPos = finger_.transform.position;
            Vector3 pos = finger_.transform.parent.InverseTransformPoint(targetPosImg.transform.position);
            finger_.transform.runAction(new CCRepeatForever(new CCSequence(
                new CCMoveTo(pos, 2f),
                new CCCallFunc(() =>
                {
                    finger_.transform.position = oldPos;
                }))));
        }
    }
}

public class PRIVORAGuideQualify_500 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_506 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_507 : MonoBehaviour
{
    [SerializeField]
    private Transform timeImage;

    private void Awake()
    {
    }
}

public class PRIVORAGuideQualify_800 : MonoBehaviour
{
    public GameObject finger_;
    public GameObject targetPosImg;

    IEnumerator Start()
    {
        // Reports task id 801, then runs the same finger loop as the 10410 class.
        DFCGM.current.SendGuideTaskId(801);
        yield return new WaitForSeconds(0.5f);

        if (finger_ != null)
        {
            finger_.SetActive(true);
            Vector3 oldPos = finger_.transform.position;
            Vector3 pos = finger_.transform.parent.InverseTransformPoint(targetPosImg.transform.position);
            finger_.transform.runAction(new CCRepeatForever(new CCSequence(
                new CCMoveTo(pos, 2f),
                new CCCallFunc(() =>
                {
                    finger_.transform.position = oldPos;
                }))));
        }
    }
}

public class PRIVORAGuideQualify_804 : MonoBehaviour
{
    public GameObject finger_;
    public GameObject targetPosImg;

    IEnumerator Start()
    {
        // Reports task id 902 before starting the finger loop.
        DFCGM.current.SendGuideTaskId(902);
        yield return new WaitForSeconds(0.5f);

        if (finger_ != null)
        {
            finger_.SetActive(true);
            Vector3 oldPos = finger_.transform.position;
            Vector3 pos = finger_.transform.parent.InverseTransformPoint(targetPosImg.transform.position);
            finger_.transform.runAction(new CCRepeatForever(new CCSequence(
                new CCMoveTo(pos, 2f),
                new CCCallFunc(() =>
                {
                    finger_.transform.position = oldPos;
                }))));
        }
    }
}

public class PRIVORAGuideQualify_806 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_807 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_808 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_809 : MonoBehaviour
{

}

public class PRIVORAGuideQualify_902 : MonoBehaviour
{
    public GameObject finger_;
    public GameObject targetPosImg;

    IEnumerator Start()
    {
        // Same finger loop, without reporting any guide task.
        yield return new WaitForSeconds(0.5f);

        if (finger_ != null)
        {
            finger_.SetActive(true);
            Vector3 oldPos = finger_.transform.position;
            Vector3 pos = finger_.transform.parent.InverseTransformPoint(targetPosImg.transform.position);
            finger_.transform.runAction(new CCRepeatForever(new CCSequence(
                new CCMoveTo(pos, 2f),
                new CCCallFunc(() =>
                {
                    finger_.transform.position = oldPos;
                }))));
        }
    }
}

public class PRIVORAGuideQualifyFromTask : MonoBehaviour
{
}

/// <summary>
/// Base for guide steps driven by one button. Awake wires handPosButton_ to run OnHandPosClick as a
/// coroutine, which by default only waits one frame. A subclass that overrides Awake must call the
/// base version, or the button does nothing.
/// </summary>
public class PRIVORAGuideStep : MonoBehaviour
{
       [SerializeField]
       protected Button handPosButton_;

       protected virtual void Awake()
       {
              handPosButton_.onClick.AddListener(click);
       }

       protected void click()
       {
              StartCoroutine(OnHandPosClick());
       }

       protected virtual IEnumerator OnHandPosClick()
       {
              yield return new WaitForEndOfFrame();
       }

       /// <summary>
       /// -1 marks that no guide id has been set.
       /// </summary>
       protected int guideId = -1;
}

public class PRIVORAGuideStepJiaoLianJiNengTap : MonoBehaviour
{
       void Update()
       {
              // Closes once GuideQualify1MatchTapCoachSkill510 is passed, checked every frame.
              if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideQualify1MatchTapCoachSkill510))
              {
                     UIDFCExtend.PRIVORAClose(transform);
              }
       }
}

public class PRIVORAGuideStepJiaoLianJiNengTapFX : MonoBehaviour
{
}

/// <summary>
/// Points the guidance rect at the task button after the first frame's layout (guides 1100, 1107).
/// </summary>
public class PRIVORAGuideTask : MonoBehaviour
{
       /// <summary>
       /// Both fields must be assigned in the inspector; Start uses them without checks.
       /// </summary>
       public RectGuidanceController rect;
       public RectTransform target;

       IEnumerator Start()
       {
              yield return new WaitForEndOfFrame();
              rect.SetTarget(this.target);
       }
}
