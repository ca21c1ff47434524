/*
 * On Start, wires the close and rule buttons, adds one show-card item per entry of
 * cardsListForStar paired by index with starCards, and shows rule memo record 1112 as the board
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAStarCardBorad : MonoBehaviour {
	[SerializeField]
	protected RectTransform starCardContent_;

	[SerializeField]
	protected Button ruleBtn;

	[SerializeField]
	protected Button closeButton_;
	[SerializeField]
	protected Text contentText_;
	void Start () {
		closeButton_.onClick.AddListener(closeButton_click);
		ruleBtn.onClick.AddListener(ruleClick);

		if(DFCGM.current.PRIVORAPlayerClub.starCards != null)
		{
			// Only starCards is null-checked, but the loop length comes from cardsListForStar, so
			// starCards must hold at least that many entries.
			for(int i=0;i<DFCGM.current.PRIVORAPlayerClub.cardsListForStar.Length;i++)
			{
				CMM.current.ui.show<PRIVORAShowCardItem>("Prefabs/UI/Lineup/",starCardContent_).loadStarCard(DFCGM.current.PRIVORAPlayerClub.cardsListForStar[i],DFCGM.current.PRIVORAPlayerClub.starCards[i]);
			}
		}
		var data = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1112);
		contentText_.text = data.memo;
	}


	private void ruleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		PRIVORARuleBoard temp = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
		temp.load(PRIVORARuleType.PRIVORAStarCard);
		temp.setTitleText(DFCI.DFClocalize("明星球员说明"));
	}

	private void closeButton_click()
	{
		UIExtend.CCClose(this.transform,true);
	}
}
