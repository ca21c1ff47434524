using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match-guide step 110: Start applies changeDressing and loads id 110; the hand press closes this
/// panel and guide 110, then opens GuideStep1_11 when needGuide(111) is false.
/// </summary>
public class GuideStep1_10 : GuideMatch
{
	// Use this for initialization
	void Start () 
    {
        changeDressing();
        loadData(new int[]{110});
	}


    protected override IEnumerator OnHandPosClick()
    {
        UIExtend.CCClose(transform, true);
        GM.current.playerClub.closeGuide(110);

        if (!GM.current.playerClub.needGuide(111))
        {
            CMM.current.ui.show<GuideStep1_11>();
        }
        yield return new WaitForEndOfFrame();
    }
	
}
