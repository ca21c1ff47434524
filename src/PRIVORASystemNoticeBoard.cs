/*
 * Single system notice panel: LoadData shows the given text as one memo item in the content area.
 * Both buttons just close the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASystemNoticeBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Button close_;
    [SerializeField]
    protected Button confirmButton_;

    string notice_;
    void Start()
    {
        close_.onClick.AddListener(click);
        confirmButton_.onClick.AddListener(click);
    }

    private void click()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
    }

    public void LoadData(string notice)
    {
        this.notice_ = notice;
        StartCoroutine(reload(notice));
    }

    protected IEnumerator reload(string notice)
    {
        // A null or empty notice returns before the clear, so any existing content stays on
        // screen.
        if (string.IsNullOrEmpty(notice))
            yield break;
        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
        PRIVORALoginNoticeItemMemo memo = CMM.current.ui.show<PRIVORALoginNoticeItemMemo>("Prefabs/UI/ClubInfo/", contentTrans_);
        memo.loadData(notice);
    }
}
