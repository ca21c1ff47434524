/*
 * Types a two-line memo for guide step 5100, then shows three text items and fades the left board.
 * Awake loads every GuideState record. Start looks up the record for this step and reveals each
 * line one character at a time with a typing sound. It then hides both lines and hands the rest to
 * two action sequences that start together. Update lowers the background music during the first
 * two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;

public class GuideStep5_100 : GuideStep
{
    [SerializeField]
    public UnityEngine.UI.Text memoText;
    [SerializeField]
    public UnityEngine.UI.Text memoText2;
    [SerializeField]
    public GameObject leftBoard;
    [SerializeField]
    public GameObject rightBoard;
    [SerializeField]
    public Text tong1;
    [SerializeField]
    public Text tong2;
    [SerializeField]
    public Text tong3;
    private GuideState[] guideStates_;
    private float countTime;
    private float second = 6.3f;
    public CanvasGroup canvasGroup_;

    protected override void Awake()
    {
        guideId = 5100;
        base.Awake();
        canvasGroup_ = GetComponent<CanvasGroup> ();
        // Clicks are blocked from reaching the UI behind this view until the board sequence clears
        // this flag at its end.
        canvasGroup_.blocksRaycasts = true;

        guideStates_ = CCEntityFactory.createBySource<GuideState>();
    }

    IEnumerator Start()
    {
        GuideState tmpState = guideStates_.Where(a => a.id == guideId).FirstOrDefault();
        // The record's text holds the top and bottom lines split by ';'. A text with no ';' throws
        // on contexts[1].
        string[] contexts = tmpState.context.Split(';');
        int lengthTop = contexts[0].Length;
        int lengthBottom = contexts[1].Length;
        float startTime = 0;
        float oneWordSpeed = 0.15f;
        float waitTimeToClearText = 0.55f;
        float waitTimetoShrinkBoard = 2f;
        float waitTimetoDisapperBoard = 2f;
        // For example, lines of 10 and 8 characters give 18 × 0.15 = 2.7 s of typing, plus 0.55 +
        // 2 + 2 + 1.6, for 8.85 s in all.
        second = startTime + lengthTop * oneWordSpeed + lengthBottom * oneWordSpeed + waitTimeToClearText + waitTimetoShrinkBoard + waitTimetoDisapperBoard + 1.6f;
        for (int i = 1; i <= lengthTop; i++)
        {
            // Substring(0, i) shows one more character on each pass, so i runs from 1 up to the
            // full length.
            memoText.text = contexts[0].Substring(0, i);
            CMM.current.playSoundEffectBackup3("Audio/typing");
            yield return new WaitForSeconds(oneWordSpeed);
        }

        for (int i = 1; i <= lengthBottom; i++)
        {
            memoText2.text = contexts[1].Substring(0, i);
            CMM.current.playSoundEffectBackup3("Audio/typing");
            yield return new WaitForSeconds(oneWordSpeed);
        }

        yield return new WaitForSeconds(waitTimeToClearText);

        memoText.gameObject.SetActive(false);
        memoText2.gameObject.SetActive(false);

        // After 1 s the door sound plays and the three items appear 0.3 s apart, at 1.0, 1.3 and
        // 1.6 s after this point.
        transform.runAction(new CCSequence(
            new CCDelayTime(1f),
            new CCCallFunc(() => 
            {
                CMM.current.playSoundEffect("Audio/nickDoor");
                tong1.gameObject.SetActive(true);
            }),
            new CCDelayTime(0.3f),
            new CCCallFunc(() => 
            {
                tong2.gameObject.SetActive(true);
            }),
            new CCDelayTime(0.3f),
            new CCCallFunc(() => 
            {
                tong3.gameObject.SetActive(true);
            })
        ));

        // This runs alongside the sequence above. At 2 s it hides all three items, then runs the
        // CCFadeTo step, and only then releases raycasts.
        leftBoard.transform.runAction(new CCSequence(
            new CCDelayTime(waitTimetoShrinkBoard),
            new CCCallFunc(() =>
            {
                tong1.gameObject.SetActive(false);
                tong2.gameObject.SetActive(false);
                tong3.gameObject.SetActive(false);
            }),
            new CCFadeTo(0, waitTimetoDisapperBoard),
            new CCCallFunc(() => {
                canvasGroup_.blocksRaycasts = false;
            }))
        );
    }

    protected override IEnumerator OnHandPosClick()
    {
        yield break;
    }

    void Update()
    {
        // The volume is set to 2 - countTime, so 1.5 s gives 0.5. From 2 s on, the last value
        // stays.
        countTime += GM.current.deltaTime;

        //背景音乐减小
            if (countTime < 2f)
            {
                CMM.current.backgroudMusic.volume = 2f - countTime;
            }
    }
}
