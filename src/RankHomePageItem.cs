/*
 * Fills one row of a ranking home page list from a HomePageRankData entry: the rank text, the club
 * name and, for groups 5 to 9, a score. A star marks the player's own entry, matched by club id,
 * society id, name or area depending on the group. load is used for live rows, while loadingShow
 * resets the colours and the star and fills only the rank and the name.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankHomePageItem : MonoBehaviour
{
	[SerializeField ]
	protected Text Rank_;
	[SerializeField ]
	protected Text Name_;
	[SerializeField ]
	protected GameObject Star_;
	[SerializeField ]
	protected Text score_;
	
	/// <summary>load startup</summary>
	public void load ( int groupIndex, int index,  HomePageRankData homePageRankData )
	{
		if (score_ != null) {
			// score_ is optional; when present it is visible only for groups 5 to 9.
			score_.gameObject.SetActive (groupIndex == 5 || groupIndex == 6 || groupIndex == 7 || groupIndex == 8 || groupIndex == 9);
		}
		// Row 0 of any group outside 5 to 9 gets a highlight colour and shadows on its rank and
		// name, and never shows a star.
		if (index == 0 && groupIndex != 5 && groupIndex != 6 && groupIndex != 7 && groupIndex != 8 && groupIndex != 9) {
			Rank_.color = new Color (249.0f / 255.0f, 166.0f / 255.0f, 48.0f / 255.0f);
			Name_.color = new Color (249.0f / 255.0f, 166.0f / 255.0f, 48.0f / 255.0f);
			Rank_.gameObject.AddComponent <Shadow> ();
			Name_.gameObject.AddComponent <Shadow> ();
			Star_.SetActive (false);
		} else {
			if (groupIndex == 3) {
				// Group 3 compares the entry against the player's society id; both ids must be
				// positive, so two zero ids do not count as a match.
				Star_.SetActive (homePageRankData.clubId > 0 && GM.current.playerClub.societyId > 0 && homePageRankData.clubId == GM.current.playerClub.societyId);
			}
			else if(groupIndex == 2)
			{
				Star_.SetActive( homePageRankData.clubName != null && GM.current.playerClub.name != null && homePageRankData.clubName == GM.current.playerClub.name ) ;
			}
			else if (groupIndex == 8 || groupIndex == 9) {
				Star_.SetActive (homePageRankData.clubId > 0 && homePageRankData.clubId == GM.current.playerClub.id && homePageRankData.areaId == CMM.current.user.areaId && homePageRankData.isRobot == 0);
				score_.text = homePageRankData.score.ToString ();
			}
			else {
				Star_.SetActive (homePageRankData.clubId > 0 && homePageRankData.clubId == GM.current.playerClub.id && homePageRankData.isRobot == 0);
			}
			// Group 5 is checked after the chain above and overwrites the star set by its final
			// else branch with a match on society and area.
			if (groupIndex == 5) {
				Star_.SetActive (homePageRankData.clubId > 0 && GM.current.playerClub.societyId > 0 && homePageRankData.clubId == GM.current.playerClub.societyId && homePageRankData.areaId == CMM.current.user.areaId);
				score_.text = homePageRankData.score.ToString ();
			}
			if (groupIndex == 6 || groupIndex == 7) {
				Star_.SetActive (homePageRankData.clubName == GM.current.playerClub.name && homePageRankData.clubId == GM.current.playerClub.id && homePageRankData.areaId == CMM.current.user.areaId);
				// For group 7, a score above 10000 shows the score divided by 10000 followed by a
				// suffix character; a score of exactly 10000 is shown in full.
				if (groupIndex == 7 && homePageRankData.score > 10000) {
					score_.text = string.Format ("{0}万", homePageRankData.score / 10000);
				}
				else {
					score_.text = homePageRankData.score.ToString ();
				}
			}
		}
		// A negative rank blanks both texts, so the row shows as an empty placeholder.
		if (homePageRankData.rank < 0)
		{
			Rank_.text = "";
			Name_.text = "";
		}
		else
		{
			Rank_.text = homePageRankData.rank.ToString();
			if (homePageRankData.clubName != null)
			{
				Name_.text =homePageRankData.clubName.ToString();
			}
			else
			{
				Name_.text = "";
			}
		}
	}
	
	/// <summary>loadingShow</summary>
	public void loadingShow ( HomePageRankData homePageRankData )
	{
		Star_.SetActive (false) ;
		Rank_.color = Color.white;
		Name_.color = Color.white;
		if (homePageRankData.rank < 0)
		{
			Rank_.text = "";
			Name_.text = "";
		}
		else
		{
			Rank_.text = homePageRankData.rank.ToString();
			if (homePageRankData.clubName != null)
			{
				Name_.text =homePageRankData.clubName.ToString();
			}
			else
			{
				Name_.text = "";
			}
		}
	}
}
