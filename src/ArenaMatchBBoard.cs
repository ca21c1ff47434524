/*
 * Shows the club's arena strength, its remaining arena times and one row per arena opponent. Start
 * hooks up both buttons, waits frame by frame until the player club exists, pulls the arena data
 * with ArenaWrapper and copies it into memory. reload then builds the rows from
 * GM.current.playerClub. The refresh button swaps the opponent list through ChangeArenaListWrapper
 * and rebuilds the rows. The match button opens ArenaTips with the strength kept from Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The arena board: loads the club's arena list (strength, matches left, opponents), lists the
/// opponents as ArenaMatchItem rows, refreshes them, and starts a quick match (ArenaTips).
/// </summary>
public class ArenaMatchBBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text strengthText_;
    [SerializeField]
    protected Text arenaTimesText_;
    [SerializeField]
    protected RectTransform content_;
    [SerializeField]
    protected Button refreshButton_;
    [SerializeField]
    protected Button matchButton_;

    private int strength_;
    /// <summary>
    /// Guards refresh, so taps during a pending request start no second one. It is cleared whether
    /// or not the server reports an error.
    /// </summary>
    private bool isExe;

    IEnumerator Start()
    {
        refreshButton_.onClick.AddListener(refreshClick);
        matchButton_.onClick.AddListener(matchClick);
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        ArenaWrapper wrapper = new ArenaWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            // On a server error the texts and the list stay unfilled.
            yield break;
        }
        wrapper.syncToMemory();
        strength_ = wrapper.strength;
        reload();
    }

    private void reload()
    {
        strengthText_.text = strength_.ToString();
        arenaTimesText_.text = GM.current.playerClub.arenaTimes.ToString();
        // Old rows are removed first, so repeated reloads never stack rows.
        content_.CCRemoveAllChildren();
        ArenaClub[] arenaClubs = GM.current.playerClub.arenaClubs;
        if (arenaClubs == null)
        {
            return;
        }
        for (int i = 0; i < arenaClubs.Length; i++)
        {
            ArenaMatchItem item = CMM.current.ui.show<ArenaMatchItem>(content_);
            // Each row is told its position in arenaClubs.
            item.index = i;
            item.loadData(arenaClubs[i]);
        }
    }

    private void refreshClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(refresh());
    }

    private IEnumerator refresh()
    {
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        ChangeArenaListWrapper wrapper = new ChangeArenaListWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (!wrapper.hasServerError)
        {
            wrapper.syncToMemory();
            reload();
        }
        isExe = false;
    }

    private void matchClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ArenaTips>().loadData(strength_);
    }
}
