/*
 * Lists notices as a column of memo items under contentTrans_; init keeps the array and starts a
 * rebuild, and the parameterless reload reruns that rebuild from the kept array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IFix.Core;

public class NoticeBoard : CCMaskBehaviour {
    [SerializeField]
    protected RectTransform contentTrans_;
    private Notice[] notices_;

	protected void init (Notice[] notices) {
        notices_ = notices;
        StartCoroutine(reload(notices));
    }
    private void OnDestroy()
    {
    }
    private void onDataChanged()
    {
        reload();
    }
    [IDTagAttribute(1)]
    protected void reload() {
        StartCoroutine(reload(notices_));
    }
    [IDTagAttribute(0)]
    protected IEnumerator reload(Notice[] notices) {
        if (notices == null) yield break;
        contentTrans_.CCRemoveAllChildren();
        int count = notices.Length;
        for (int i = 0; i < count; i++)
        {
            Notice notice = notices[i];
            CMM.current.ui.show<LoginNoticeItemMemo>("Prefabs/UI/DynamicReading/", contentTrans_).loadData(notice.memo);
        }
    }

}
