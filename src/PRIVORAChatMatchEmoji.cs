/*
 * Fills the emoji panel with one cell per emoji entry from the data source. Each cell gets the
 * board it closes and the emoji id it sends.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAChatMatchEmoji : MonoBehaviour {

    [SerializeField] private RectTransform contentRect;
    PRIVORAEmoji[] privoRaEmojis;

    [SerializeField]
    protected PRIVORAChatMatchBoard privoRaChatMatchBoard;
    // Use this for initialization
    void Start () {
        // The null check loads the entries and builds the cells only once for this component.
        if (privoRaEmojis == null)
        {
            privoRaEmojis = PRIVORAEntityFactory.createBySource<PRIVORAEmoji>();
            StartCoroutine(loadData());
        }
    }

    IEnumerator loadData()
    {
        UIDFCExtend.PRIVORARemoveAllChildren(contentRect);

        for (int i = 0; i < privoRaEmojis.Length; i++)
        {
            CMM.current.ui.show<PRIVORAChatMatchEmojiCell>("Prefabs/UI/Chat/", contentRect).loadData(privoRaChatMatchBoard, privoRaEmojis[i].id);
            // Cells are spawned one per frame.
            yield return new WaitForEndOfFrame();
        }

    }
}
