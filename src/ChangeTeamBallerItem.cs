/*
 * Shows two player cards side by side with a pair of animated images. loadData picks the card
 * array for the current match type, finds both cards by id and passes each to a
 * ChangeTeamCardItem. It then starts a repeating bob on upImage and downImage.
 */
using UniLinq;
using UnityEngine;

public class ChangeTeamBallerItem : MonoBehaviour
{

    [SerializeField] protected ChangeTeamCardItem item1;
    [SerializeField] protected ChangeTeamCardItem item2;
    [SerializeField] protected GameObject upImage;
    [SerializeField] protected GameObject downImage;
    public void loadData(int originalCardId, int nowCardId)
    {
		Card[] cardArry = GM.current.playerClub.cards;
        if(CoreGameManager.currentMatchType == MatchType.Tactician)
        {
			cardArry = GM.current.playerClub.tacticianMyCards;
		}
		// FirstOrDefault yields null when no card in the chosen array has the id, and
		// ChangeTeamCardItem.loadData reads card.name straight away, so both ids must be present.
		var originalCard = cardArry.FirstOrDefault(a => a.id == originalCardId);
		var nowCard = cardArry.FirstOrDefault(a => a.id == nowCardId);

		item1.loadData(originalCard);
        item2.loadData(nowCard);

		var originalUpImagepos = upImage.gameObject.transform.localPosition;
		// The start position is read before the action runs because both move targets are built
		// from it. Each cycle moves 10 units up and then back, and twenty cycles run; the
		// downImage sequence below mirrors it downward.
		upImage.gameObject.transform.runAction(new CCSequence(new CCRepeat(new CCSequence( new CCMoveTo(originalUpImagepos + Vector3.up*10,0.5f), new CCMoveTo(originalUpImagepos,0))  ,20)));

		var originalDownImagepos = downImage.gameObject.transform.localPosition;
		downImage.gameObject.transform.runAction(new CCSequence(new CCRepeat(new CCSequence(new CCMoveTo(originalDownImagepos - Vector3.up*10,0.5f), new CCMoveTo(originalDownImagepos,0)),20)));
    }

}
