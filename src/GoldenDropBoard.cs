/*
 * Shows the golden drop activity's time range, and opens GoldenAwardsBoard from its button once
 * the club reaches level 8.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GoldenDropBoard : MonoBehaviour
{
    [SerializeField] protected Text timeText_;
    [SerializeField] protected Button gotoBtn_;    

    void Start()
    {
        gotoBtn_.onClick.AddListener (gotoClick);

		

		onLoad ();
    }	
    
    public void onLoad(){
		StartCoroutine (received ());   
    }

	IEnumerator received(){
		goldenDropActivityInfoWrapper info = new goldenDropActivityInfoWrapper ();
		info.activityId = 22;//活动ID
		// On a server error the coroutine stops and the time text keeps its existing value;
		// otherwise the info is stored in memory first.
		yield return StartCoroutine (info.sync ());
		if (info.hasServerError)
			yield break;

		info.syncToMemory ();

		timeText_.text = string.Format ("{0}至{1}",info.startTime,info.endTime);
	}

	void gotoClick(){
		CMM.current.playSoundEffect ("Audio/hitButton");
		// Level 7 or below gets a 1.5 second message instead, while level 8 passes.
		if(GM.current.playerClub.level <= 7){
			CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到8级后开放此功能"), 1.5f);
			return;
		}
		CMM.current.ui.show<GoldenAwardsBoard>();
	}    
}
