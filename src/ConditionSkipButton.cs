/*
 * A skip button for the match. A click tells CoreGameManager to skip the timeout and then hides
 * the button. Update hides the button during Timeout. At KickStart, once guide 20501 is no longer
 * needed, Update pauses time and shows guide 20502. It also sets isExeGuide, so the next click
 * closes guide 20503 and restores the time scale.
 */
using System.Collections;
using UnityEngine;

public class ConditionSkipButton : CCButtonClickBehaviour
{
    private bool isExeGuide = false;
    protected override IEnumerator SyncClick()
    {
        if (isExeGuide)
        {
            isExeGuide = false;
            GM.current.playerClub.closeGuide(20503);
            CoreGameManager.current.resetTimeScale();
        }

        // SendMessage calls every method named skipTimeOut on the components of CoreGameManager's
        // GameObject.
        CoreGameManager.current.SendMessage("skipTimeOut");
        gameObject.SetActive(false);

        yield return new WaitForEndOfFrame();
    }

    void Start()
    {
    }

	void Update()
	{
        if (CoreGameManager.current.matchState == MatchState.Timeout)
        {
            if(gameObject.activeSelf)
            {
                gameObject.SetActive(false);
			}			
        }
        

		if (!GM.current.playerClub.needGuide(20501) && CoreGameManager.current.matchState == MatchState.KickStart)
		{
			GM.current.playerClub.closeGuide(20501);
            CoreGameManager.current.setTimeScale(0);
            isExeGuide = true;
			CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 20502 });
		}
	}
}
