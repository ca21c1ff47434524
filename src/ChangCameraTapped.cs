/*
 * Camera-switch button. A click asks switchCameras to switch, then realigns the radar to the new
 * camera direction. The button hides itself while the player club's pvpState is non-empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangCameraTapped : CCButtonClickBehaviour
{
    RadarPanel radarPanel_;

    IEnumerator Start()
    {
        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards) {
			// Golden-award matches move it 8 units down, as ChangeLineup does in Awake.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 8f, transform.localPosition.z);
		}
        gameObject.SetActive(true);
        // The radar is looked up among the parent's children and may be absent, so each use checks
        // for null.
        radarPanel_ = transform.parent.GetComponentInChildren<RadarPanel>();
        if (radarPanel_ != null)
        {
            radarPanel_.changeToMatchCameraDir();
        }
        yield break;
    }

    protected override IEnumerator SyncClick()
    {
        CoreGameManager.current.switchCameras.OnSwitching();
        if (radarPanel_ != null)
        {
            radarPanel_.changeToMatchCameraDir();
        }
        yield return new WaitForEndOfFrame();
        yield break;
    }

    string getCameraShowName(string name)
    {
        return "";
    }

    void Update()
    {
        if (GM.current.playerClub.pvpState != "")
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }
    }
}
