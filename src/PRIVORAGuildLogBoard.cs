/*
 * Fetches all guild logs once when the board wakes and shows them in a recycled scroll list. The
 * request stops on a server error or a missing log array; otherwise the array is stored and reload
 * clears the content, sets the scrollbar to 1 and initialises the warp content with the count. The
 * warp content then calls onInitializeItem with indexes into the stored array.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORAGuildLogBoard : MonoBehaviour
{
    [SerializeField]
    RectTransform contentTrans_;
    [SerializeField]
    Scrollbar scrollBar_;

    DFCUIWarpContent warpContent;
    PRIVORASocietyLog[] societyLogs_;

    private void Awake()
    {
        StartCoroutine(IEOnLogClick());
    }

    private IEnumerator IEOnLogClick()
    {
        PRIVORAGetSocietyAllLogsWrapper m_MessageInfoMessage = new PRIVORAGetSocietyAllLogsWrapper();

        yield return StartCoroutine(m_MessageInfoMessage.sync());
        if (m_MessageInfoMessage.hasServerError)
        {
            yield break;
        }
        m_MessageInfoMessage.syncToMemory();

        if (m_MessageInfoMessage.society == null || m_MessageInfoMessage.society.societyLogs == null)
        {
            yield break;
        }
        societyLogs_ = m_MessageInfoMessage.society.societyLogs;
        reload(societyLogs_);
    }

    private void reload(PRIVORASocietyLog[] societyLogs)
    {
        contentTrans_.PRIVORARemoveAllChildren();
        scrollBar_.value = 1f;

        warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(societyLogs.Length);
    }

    private void onInitializeItem(GameObject go, int dataIndex)
    {
        // dataIndex comes from the warp content, which was initialised with societyLogs_.Length
        // entries.
        go.transform.GetComponent<PRIVORAGuildLogItem>().loadData(societyLogs_[dataIndex]);
    }
}
