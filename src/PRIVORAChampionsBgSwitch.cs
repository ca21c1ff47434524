/*
 * Turns on the loading background image in Awake when the target scene is not Logon and the object
 * is not under a loading board. Every other listed check must also pass, including a champions
 * board under uiStay and no debug state.
 */
using UnityEngine;
using UnityEngine.UI;


public class PRIVORAChampionsBgSwitch : MonoBehaviour {

	[SerializeField]
	protected Image loadingBG_;

	// Use this for initialization
	void Awake ()
	{
		if(CMM.current.TargetSceneLevel == CMSceneLevel.Logon)
			return;
		if(GetComponentInParent<PRIVORALoadingBoard>()==null
		  	&& CMM.current.uiStay != null
			&& CMM.current.uiStay.GetComponentInChildren<PRIVORAChampionsBoard>() != null
			&& DFCGM.current.PRIVORAPlayerClub != null
			&& DFCGM.current.PRIVORAPlayerClub.enterGame
		  	&& !CMM.current.getDebugState()
		    && DFCGM.current.PRIVORAPlayerClub.ShowLoadingRank())
		{
			ShowBg();
		}

	}

	public void ShowBg()
	{
		loadingBG_.gameObject.SetActive(true);
	}
}
