/*
 * Fills a club card with avatar, border, name and id from an ArenaClub. The avatar is looked up
 * through the club's ClubTeamLogo, whose resType is cast to ClassType to choose the sprite
 * category.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankClubInfoBoard : MonoBehaviour
{
	[SerializeField]
	protected Image border_;

	[SerializeField]
	protected Image avatar_;

	[SerializeField]
	protected Text clubName_;

	[SerializeField]
	protected Text clubId_;

	[SerializeField]
	protected Button button_;

	public void loadData(ArenaClub clubData)
	{
		ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(clubData.badgeId);
		avatar_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
		border_.sprite = CMM.current.ui.createSprite<Border>(clubData.borderId);
		clubName_.text = clubData.clubName;
		clubId_.text = clubData.id.ToString();
	}
}
