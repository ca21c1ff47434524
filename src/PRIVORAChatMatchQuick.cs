/*
 * Builds the quick-chat panel from the constant data entry with id 1. It spawns a phrase cell for
 * each id in chatQuickIds_ under contentRect, then an emoji cell for each id in chatEmojiIds_
 * under contentEmojiRect. Both containers are emptied before filling, and one cell is spawned per
 * frame. The null check in Start makes this run once per component.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAChatMatchQuick : MonoBehaviour {
    [SerializeField] private RectTransform contentRect;
    [SerializeField] private RectTransform contentEmojiRect;

    PRIVORAConstData privoRaConstData;
    [SerializeField]
    protected PRIVORAChatMatchBoard privoRaChatMatchBoard;

    // Use this for initialization
    void Start()
    {
        if (privoRaConstData == null)
        {
            privoRaConstData = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
            StartCoroutine(loadData());
        }
    }

    IEnumerator loadData()
    {
        UIDFCExtend.PRIVORARemoveAllChildren(contentRect);
        UIDFCExtend.PRIVORARemoveAllChildren(contentEmojiRect);

        // Both loops share one coroutine, so all phrase cells are created before any emoji cell.
        for (int i = 0; i < privoRaConstData.chatQuickIds_.Length; i++)
        {
            CMM.current.ui.show<PRIVORAChatMatchQuickCell>("Prefabs/UI/Chat/", contentRect).loadData(privoRaChatMatchBoard, privoRaConstData.chatQuickIds_[i]);
            yield return new WaitForEndOfFrame();
        }
        for (int i = 0; i < privoRaConstData.chatEmojiIds_.Length; i++)
        {
            CMM.current.ui.show<PRIVORAChatMatchEmojiCell>("Prefabs/UI/Chat/", contentEmojiRect).loadData(privoRaChatMatchBoard, privoRaConstData.chatEmojiIds_[i]);
            yield return new WaitForEndOfFrame();
        }

    }
}
