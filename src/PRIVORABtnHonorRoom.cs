/*
 * Drives the honor room entry button, which shows the club's qualify name, its stars and its
 * chosen cup image, and opens the honor room board for the player's own club when clicked. When
 * the button is enabled after a rank rise, it briefly shows the old name and then plays a level-up
 * effect that reveals the new name. The club's doubleFlag picks either the single-qualify name or
 * the double-row name, together with the matching frame. A "refreshCupShow" push event redraws the
 * name and frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORABtnHonorRoom : PRIVORAButtonClickBehaviour
{
    [SerializeField]
    Text text;
    [SerializeField]
    Image cupImage_;
    [SerializeField]
    GameObject [] diKuangs_;
    [SerializeField]
    Image starImage_;
    [SerializeField]
    Animator effect;
    [SerializeField]
    protected PRIVORAQualityStarSSSGroup starGroup_;
    GameObject item;
    void Start()
    {
        // The listener is registered under the event name only, and OnDestroy removes it by that
        // same name.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("refreshCupShow",() => CupShow());    
    }
    void CupShow()
    {
        // A doubleFlag of 0 shows the single-qualify name and the first frame; any other value
        // shows the double-row name and the second frame, so diKuangs_ needs at least two entries.
        if(DFCGM.current.PRIVORAPlayerClub.doubleFlag ==0)
        {
            text.text = DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifyName;
            diKuangs_[0].SetActive(true);
            diKuangs_[1].SetActive(false);
        }
        else
        {
            text.text = DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleQualifyName;
            diKuangs_[0].SetActive(false);
            diKuangs_[1].SetActive(true);
        }
    }
    void OnEnable()
    {        
        effect.enabled = false;
        // A rise counts only when qualifyUp is set and the name differs from lastQualifyName; in
        // that case the old name is set first and playEffect later swaps in the new one.
        if (DFCGM.current.PRIVORAPlayerClub.lastQualifyName != DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifyName && DFCGM.current.PRIVORAPlayerClub.qualifyUp) //排名上升
        {
            text.text = DFCGM.current.PRIVORAPlayerClub.lastQualifyName;
            starGroup_.loadStars(DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre, DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifyStarNum,0);
            StartCoroutine(playEffect());
        }
        else
        {
            // Clearing qualifyUp here means a flag with no name change cannot trigger the effect
            // on a later enable.
            DFCGM.current.PRIVORAPlayerClub.qualifyUp = false;
            starGroup_.loadStars(DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre, DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifyStarNum,0);
        }
        CupShow();
        StartCoroutine(loadCup());                  
    }
    IEnumerator loadCup()
    {
        // The UI manager may not exist yet, so this waits one frame at a time before creating the
        // sprite.
        while (CMM.current.ui == null)
        {
            yield return new WaitForEndOfFrame();
        }
        // Ids below 1 are clamped to 1 and written back, so an id of 0 loads trophy 1.
        DFCGM.current.PRIVORAPlayerClub.cupIconId = DFCGM.current.PRIVORAPlayerClub.cupIconId <1 ? 1 : DFCGM.current.PRIVORAPlayerClub.cupIconId;
        PRIVORAHonorRoom champRoom = PRIVORAEntityFactory.create<PRIVORAHonorRoom>(DFCGM.current.PRIVORAPlayerClub.cupIconId);
        cupImage_.sprite = CMM.current.ui.createSprite<PRIVORAHonorCup>(champRoom.resId);
    }
    protected override IEnumerator SyncClick()
    {
        // Passing the player's own club id makes the board take its own-club path.
        CMM.current.ui.showScale<PRIVORAHonorRoomBoard>("Prefabs/UI/HonorRoom/").onLoad(DFCGM.current.PRIVORAPlayerClub.id);
        yield return new WaitForEndOfFrame();
    }
    IEnumerator playEffect()
    {
        yield return new WaitForEndOfFrame();
        effect.enabled = true;
        // The flag is cleared as soon as the effect starts, so re-enabling the button does not
        // replay it.
        DFCGM.current.PRIVORAPlayerClub.qualifyUp = false;
        yield return new WaitForEndOfFrame();
        item = CMM.current.ui.showEffect("Prefabs/Effect/Community/", "LevelUp",transform);
        string qualifyNameStr = "";
        if (DFCGM.current.PRIVORAPlayerClub.doubleFlag == 0)
        {
            qualifyNameStr = DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifyName;
        }
        else
        {
            qualifyNameStr = DFCGM.current.PRIVORAPlayerClub.gameDoubleRow.doubleQualifyName;
        }
        CMM.current.playSoundEffectBackup4("Audio/Qualify/levelup");
        // The new name and stars appear 0.5 seconds after the sound, and the effect object stays
        // for 10 more seconds before it is destroyed.
        yield return new WaitForSeconds(0.5f);
        text.text = qualifyNameStr;
        starGroup_.loadStars(DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifySocre, DFCGM.current.PRIVORAPlayerClub.gameQualify.qualifyStarNum, 0);
        yield return new WaitForSeconds(10);
        effect.enabled = false;
        if (item!=null)
        {
            Destroy(item);
            item = null;
        }
    }
    void OnDisable()
    {
        // The effect object is destroyed here too, so it does not outlive the button when the
        // button is hidden mid-effect.
        if (item != null)
        {
            Destroy(item);
            item = null;
        }
        text.transform.localScale = Vector3.one;
        text.color = Color.white;
    }
    void OnDestroy()
    {
        // The check covers teardown, when the game manager or the club may already be gone.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("refreshCupShow");
        }
    }
}
