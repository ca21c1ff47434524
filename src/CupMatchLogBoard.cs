/*
 * Lists previous cup match results, either the player's own or the guild's, chosen by the flag
 * passed to loadData. Both coroutines clear the list, request results for the current match,
 * reveal the title object when none come back and add one item per frame. The flag is also passed
 * on to each log item. On destroy, the club's particle state is restored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupMatchLogBoard : CCMaskBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Text title;
    public void loadData(bool isGuild)
    {
        if (isGuild)
            StartCoroutine(Guildreload());
        else
            StartCoroutine(reload());
    }
    protected IEnumerator reload()
    {
        UIExtend.CCRemoveAllChildren(contentTrans_);

        var request = new GetPreCupMatchResultList();
        request.matchId = GM.current.playerClub.matchId;
        yield return this.StartCoroutine(request.sync());
        if (request.hasServerError) yield break;
        request.syncToMemory();
        // The title object is only ever switched on here and never hidden again on a later load.
        if (request.preCupMatchResultList.Length < 1)
        {
            title.gameObject.SetActive(true);
        }
        for (int i = 0, length = request.preCupMatchResultList.Length; i < length; i++)
        {
            CupMatchLog item = request.preCupMatchResultList[i];
            CMM.current.ui.show<CupMatchLogItem>(contentTrans_).loadData(item, false);
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Mirrors reload() but uses the guild request and passes true to each item.
    /// </summary>
    protected IEnumerator Guildreload()
    {
        UIExtend.CCRemoveAllChildren(contentTrans_);

        var request = new GetPreSocietyCupMatchResultList();
        request.matchId = GM.current.playerClub.matchId;
        yield return this.StartCoroutine(request.sync());
        if (request.hasServerError) yield break;
        request.syncToMemory();
        if (request.preCupMatchResultList.Length < 1)
        {
            title.gameObject.SetActive(true);
        }
        for (int i = 0, length = request.preCupMatchResultList.Length; i < length; i++)
        {
            CupMatchLog item = request.preCupMatchResultList[i];
            CMM.current.ui.show<CupMatchLogItem>(contentTrans_).loadData(item,true);
            yield return new WaitForEndOfFrame();
        }
    }
    void OnDestroy()
    {
        // Both checks are needed because the manager or club may be gone during teardown.
        if (GM.IsAlive && GM.current.playerClub != null)
        {
            GM.current.playerClub.RestoreParticle();
        }
    }
}
