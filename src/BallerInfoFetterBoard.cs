/*
 * Lists a card's fetters. It first refreshes card.cardFetterAllInfo against the club's cards, then
 * adds one item for each entry with a nonzero fetterId, passing flagOfIsFetter_ on to control each
 * item's level-up button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallerInfoFetterBoard : BalerInfoBoardBase
{
	[SerializeField]
	protected RectTransform	content_;

	[SerializeField]
	protected RectTransform noFetterText_;

	/// <summary>
	/// Defaults to true, so level-up buttons show unless setFlagOfIsFetter(false) is called before
	/// loadData.
	/// </summary>
	private  bool flagOfIsFetter_ = true;


	public	void	setFlagOfIsFetter(bool flagOfIsFetter)
	{

		flagOfIsFetter_ = flagOfIsFetter;
	}


	override	public void loadData(Card card)
	{
		UIExtend.CCRemoveAllChildren(content_);

		TotalCards[] cs = GM.current.playerClub.GetRentTotalCards(GM.current.playerClub.totalCards,LineupMatchType.None);

		card.isOnFetterAll(cs,RefreshFetterType.AllCards);

		for( int i=0;i<card.cardFetterAllInfo.Length;i++ )
		{
			if( card.cardFetterAllInfo[ i ].fetterId != 0 )
			{
				CMM.current. ui.show<BallerInfoFetterBoardItem>(content_).loadData(card,card.cardFetterAllInfo[ i ],flagOfIsFetter_);
			}
		}

		noFetterText_.gameObject.SetActive(false);
		// The empty-state text depends on fetter1 to fetter6 all being zero, not on how many items
		// were added above.
		if (card.fetter1 == 0 && card.fetter2==0 && card.fetter3==0 && card.fetter4 == 0 && card.fetter5==0 && card.fetter6==0)
		{
			noFetterText_.gameObject.SetActive (true);
		}
	}
}
