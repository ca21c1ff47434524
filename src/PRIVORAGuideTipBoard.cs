using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tip bubble shown on a card for a few seconds. The bubble background is picked by the side it
/// points from (bgs_, indexed by PRIVORAGuideTipBgType - 1); the text by the tip kind, from the
/// texts the prefab holds (tipTexts_, indexed by PRIVORAGuideTipType).
/// </summary>
public class PRIVORAGuideTipBoard : MonoBehaviour
{
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected GameObject[] bgs_;
    [SerializeField]
    protected string[] tipTexts_;

    private const float showTime = 3f;

    /// <summary>
    /// The tip for a lineup card; the card counts it in TalkingTimes.
    /// </summary>
    public void loadData(PRIVORAGuideTipObject guideTipObject, PRIVORAGuideTipBgType bgType)
    {
        guideTipObject.cardItem.TalkingTimes++;
        show(guideTipObject.tipType, bgType);
    }

    /// <summary>
    /// The tip for a card the club may take: move it up into the lineup.
    /// </summary>
    public void loadData(PRIVORACard card, PRIVORAGuideTipBgType bgType)
    {
        show(PRIVORAGuideTipType.UpToArea, bgType);
    }

    /// <summary>
    /// Draws the bubble above the other elements of its canvas at the given order.
    /// </summary>
    public void ChangeDepth(int depth)
    {
        Canvas canvas = GetComponent<Canvas>();
        if (canvas == null)
        {
            canvas = gameObject.AddComponent<Canvas>();
        }
        canvas.overrideSorting = true;
        canvas.sortingOrder = depth;
    }

    private void show(PRIVORAGuideTipType tipType, PRIVORAGuideTipBgType bgType)
    {
        for (int i = 0; i < bgs_.Length; i++)
        {
            bgs_[i].SetActive(i == (int)bgType - 1);
        }
        int index = (int)tipType;
        text_.text = index < tipTexts_.Length ? DFCI.DFClocalize(tipTexts_[index]) : "";
        CancelInvoke("close");
        Invoke("close", showTime);
    }

    private void close()
    {
        UIDFCExtend.PRIVORAClose(transform, false);
    }
}
