/*
 * Loads and lists the player's arena match log. Start polls each frame until the player club
 * exists, then fetches the log from the server. On a server error it closes the panel. Otherwise
 * it stores the log, sets the global all-logs flag and builds the list.
 */
using System.Collections;
using UnityEngine;

public class ArenaMatchLog : CCMaskBehaviour {    
    [SerializeField]
    protected RectTransform contentTrans_;

    private IEnumerator Start() {
        while (GM.current.playerClub == null) {
            yield return new WaitForEndOfFrame();
        }

        var wp = new GetMatchLogWrapper();
        wp.isChange = 1;
        yield return StartCoroutine(wp.sync());

        if (wp.hasServerError) {
            UIExtend.CCClose(transform, true);
            yield break;
        }

        wp.syncToMemory();
        CCGlobalVariable.isFinishAllArenaLogs_ = true;
        StartCoroutine(reload(GM.current.playerClub.arenaLogs));
    }

    /// <summary>
    /// 觸發重新整理
    /// </summary>    
    /// <param name="arenaLogs">紀錄資料</param>
    protected IEnumerator reload(ArenaLog[] arenaLogs) {
        if (arenaLogs == null) {
            yield break;
        }

        UIExtend.CCRemoveAllChildren(contentTrans_);

        // Walks the array from the end, so the last log becomes the first child of the content,
        // and each item still receives its original array index.
        for (var i = arenaLogs.Length - 1; i >= 0; i --) {
            var holeData = arenaLogs[i];
            CMM.current.ui.show<ArenaMatchLogItem>(contentTrans_)
                .loadData(holeData, i);
        }
    }
}
