/*
 * Sets up a loading background. It applies a festival sprite when an open state exists. Outside
 * the logon scene and when not under a LoadingBoard, it shows the champion background chosen for
 * the player's club.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChampionsBgSwitch : MonoBehaviour {
		[SerializeField]
		protected Image loadingBG_;
		[SerializeField]
		protected GameObject[] ChampionBgs;
		[SerializeField]
		protected GameObject[] ChampionBgTitles;
		[SerializeField]
		protected GameObject[] OldChampionBgs;

		void Awake(){
				// The festival sprite is applied before the logon check, so it also appears at
				// logon. The champion background also needs the club, its enterGame flag, uiStay
				// and ShowLoadingRank.
				if (CMM.current.openState != null)
						showFestivalEffect ();
				if (CMM.current.TargetSceneLevel == CMSceneLevel.Logon)
						return;
				if (GetComponentInParent<LoadingBoard> () == null) {
						if (GM.current.playerClub != null &&
								GM.current.playerClub.enterGame == true &&
								CMM.current.uiStay != null &&
								GM.current.playerClub.ShowLoadingRank ()
						) {
								ShowBg (GM.current.playerClub.randomChampionMatch, GM.current.playerClub.randomChampion);
						}
				}
		}

		private void showFestivalEffect(){
				switch ((FestivalOpenState)CMM.current.openState.FestivalOpenState) { 
				case FestivalOpenState.SpringFestival:
						loadingBG_.sprite = CMM.current.ui.createSprite<Festival> (5001); 
						break;
				case FestivalOpenState.Christmas:
						loadingBG_.sprite = CMM.current.ui.createSprite<Festival> (5000);
						break;
				case FestivalOpenState.NewYearsDay:
						loadingBG_.sprite = CMM.current.ui.createSprite<Festival> (5001);
						break;
				}
		}

		public void ShowBg(ChampionType matchType, CupMatchChampionsType type)
		{
				// Month maps to 0 for society league matches and 1 otherwise, Season to 2, Year to
				// 3 and None to 1. Any other type keeps -99, which matches no index and hides
				// every background.
				int index = -99;
				switch (type)
				{
				case CupMatchChampionsType.Month:
						index = matchType == ChampionType.SocietyLeagueMatch ? 0 : 1;
						break;
				case CupMatchChampionsType.Season:
						index = 2;
						break;
				case CupMatchChampionsType.Year:
						index = 3;
						break;
				case CupMatchChampionsType.None:
						index = 1;
						break;
				}
				for (int i = 0, imax = ChampionBgs.Length; i < imax; ++i)
				{
						// randomAllMoth selects the newer backgrounds with titles; otherwise the
						// old set is used. All arrays are indexed up to the length of ChampionBgs.
						if (GM.current.playerClub.randomAllMoth)
						{
								ChampionBgs[i].SetActive(i == index);
								ChampionBgTitles[i].SetActive(i == index);
						}
						else
						{
								OldChampionBgs[i].gameObject.SetActive(i == index);
						}
				}

		}
}
