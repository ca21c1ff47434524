/*
 * Builds one swap row. It looks up the original and replacement card ids in the full card table,
 * fills the two card views, and starts repeating bob animations on the up and down arrow images.
 */
using UniLinq;
using UnityEngine;

public class PRIVORAChangeTeamBallerItem : MonoBehaviour
{
    [SerializeField]
    protected PRIVORAChangeTeamCardItem item1;

    [SerializeField]
    protected PRIVORAChangeTeamCardItem item2;

    [SerializeField]
    protected GameObject upImage;

    [SerializeField]
    protected GameObject downImage;

    public void loadData(int originalCardId, int nowCardId)
    {
        PRIVORACard[] cards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        // FirstOrDefault yields null for an unknown id, and the card view reads card.name straight
        // away, so an id missing from the table throws there.
        PRIVORACard originalCard = cards.FirstOrDefault(a => a.id == originalCardId);
        PRIVORACard nowCard = cards.FirstOrDefault(a => a.id == nowCardId);
        item1.loadData(originalCard);
        item2.loadData(nowCard);

        //动画
        Vector3 upStartPos = upImage.gameObject.transform.localPosition;
        // Each cycle eases 10 units upward over 0.5 seconds and then snaps back in zero time. With
        // 20 repeats this runs about 10 seconds.
        upImage.gameObject.transform.runAction(new CCSequence(
            new CCRepeat(new CCSequence(
            new CCMoveTo(upStartPos + Vector3.up * 10, 0.5f),
            new CCMoveTo(upStartPos, 0f)), 20)));

        // Mirrors the up arrow, moving 10 units downward instead.
        Vector3 downStartPos = downImage.gameObject.transform.localPosition;
        downImage.gameObject.transform.runAction(new CCSequence(
            new CCRepeat(new CCSequence(
            new CCMoveTo(downStartPos - Vector3.up * 10, 0.5f),
            new CCMoveTo(downStartPos, 0f)), 20)));
    }
}
