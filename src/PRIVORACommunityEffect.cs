/*
 * Plays a club level-up flash, an optional entry animation and a looping streamer effect whenever
 * the object is enabled. On enable, a one-second level-up effect appears if the stored club level
 * differs from the club's current level. Then either the entry sequence runs or startAnimation is
 * destroyed at once. The entry sequence locks Bottom's buttons, waits timeDelay, animates Bottom,
 * then unlocks the buttons, shows buttonTrans and clears the shared entry flag. The streamer loop
 * only lights streamers while buttonTrans is active, so it idles throughout the entry sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACommunityEffect: MonoBehaviour{

    [SerializeField]
    private GameObject[] streamer;

    [SerializeField]
    private GameObject buttonTrans;

    [SerializeField]
    private GameObject startAnimation;

    [SerializeField]
    private GameObject Bottom;

    [SerializeField]
    private Image cupImage_;

    [SerializeField]
    private float timeDelay;

    [SerializeField]
    private GameObject effectCtrl;

    private Animator bottomAnimator;
    private Button[] buttons;

    private void EntryEffect()
    {
        //入场动画
        Bottom.SetActive(false);

        //奖杯资源
        DFCGM.current.PRIVORAPlayerClub.cupIconId = DFCGM.current.PRIVORAPlayerClub.cupIconId < 1 ?
            1 : DFCGM.current.PRIVORAPlayerClub.cupIconId;
        var honor = PRIVORAEntityFactory.create<PRIVORAHonorRoom>(DFCGM.current.PRIVORAPlayerClub.cupIconId);
        cupImage_.sprite = CMM.current.ui.createSprite<PRIVORAHonorCup>(honor.resId);

        bottomAnimator = Bottom.GetComponent<Animator>();
        // These cached buttons stay non-interactable until AnimationEffect re-enables them after
        // the animation.
        buttons = Bottom.GetComponentsInChildren<Button>();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = false;
        }
        buttonTrans.SetActive(false);

        effectCtrl.SetActive(false);
        StartCoroutine(AnimationEffect());
    }

    IEnumerator AnimationEffect()
    {
        yield return new WaitForSeconds(timeDelay);

        effectCtrl.SetActive(true);
        bottomAnimator.enabled = true;
        Bottom.SetActive(true);
        // The Animator runs for 1.5 seconds and is then disabled.
        yield return new WaitForSeconds(1.5f);
        bottomAnimator.enabled = false;
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = true;
        }
        Destroy(startAnimation);
        buttonTrans.SetActive(true);
        // Clearing isEntry makes every later OnEnable take the skip branch instead of replaying
        // the entry sequence.
        DFCGM.current.isEntry = false;
    }

    /// <summary>
    /// One shared ten-second wait is reused by every iteration of the streamer loop.
    /// </summary>
    private WaitForSeconds waitTime = new WaitForSeconds(10);
    void OnEnable()
    {
        StartCoroutine(playLevelUpEffect());
        if (DFCGM.current.isEntry)
        {
            EntryEffect();
        }
        else
        {
            Destroy(startAnimation);
            effectCtrl.SetActive(true);
        }
        if (streamer == null)
        {
            return;
        }
        for (int i = 0; i < streamer.Length; i++)
        {
            streamer[i].SetActive(false);
        }
        // Any previous streamer loop is stopped first so only one runs per enable.
        if (player != null)
        {
            StopCoroutine(player);
        }
        player = playEffect();
        StartCoroutine(player);
    }

    private GameObject clubLevelUp;
    IEnumerator playLevelUpEffect()
    {
        // Zero means no level has been recorded yet, so the current level is stored without
        // showing the effect.
        if (DFCGM.current.currentClubLevel == 0)
        {
            DFCGM.current.currentClubLevel = DFCGM.current.PRIVORAPlayerClub.level;
            yield break;
        }
        if (clubLevelUp != null)
        {
            Destroy(clubLevelUp);
        }
        // For example, with a stored level of 3 and a club now at level 4, the effect shows for
        // one second and 4 is stored.
        if (DFCGM.current.currentClubLevel != DFCGM.current.PRIVORAPlayerClub.level)
        {
            clubLevelUp = CMM.current.ui.showEffect("Prefabs/Effect/Community/", "clubLevelUp", transform);
            DFCGM.current.currentClubLevel = DFCGM.current.PRIVORAPlayerClub.level;
        }
        yield return new WaitForSeconds(1);
        if (clubLevelUp != null)
        {
            Destroy(clubLevelUp);
        }
    }

    IEnumerator player;
    IEnumerator playEffect()
    {
        while (true)
        {
            // Each lit streamer stays on for ten seconds; while buttonTrans is hidden the loop
            // just rechecks every ten seconds.
            if (buttonTrans.activeSelf)
            {
                int index = UnityEngine.Random.Range(0, streamer.Length);
                streamer[index].SetActive(true);
                yield return waitTime;
                streamer[index].SetActive(false);
            }
            else
            {
                yield return waitTime;
            }
        }
    }

    void OnDisable()
    {
        StopCoroutine(player);
        player = null;
        effectCtrl.SetActive(false);
    }
}
