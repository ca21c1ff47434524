/*
 * Shows the guard list of one tower floor. load sets the title and starts a server request for
 * that floor. On success the request clears the list container and either feeds the returned clubs
 * to a recycling UIWarpContent list or shows an empty-list tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PataLayInfoBoard : CCMaskBehaviour
{
    [SerializeField] private Text titleTxt;
    [SerializeField] private RectTransform conter_;
    [SerializeField] private GameObject tip_;


    private IEnumerator reloadTowerLayLogIEnumerator_;
    private PataChallengersListClubListInfo[] clubListInfo_;
    private UIWarpContent warpContent;


    private void Start()
    {

    }

    public void load(int tower)
    {
        titleTxt.text = string.Format("{0}层守卫列表", tower);
        StartCoroutine(TowerLay(tower));
    }

    private IEnumerator TowerLay(int tower)
    {
        var api = new GetPataMatchChallengers();
        api.layer = tower;
        yield return StartCoroutine(api.sync());
        if (api.hasServerError) yield break;
        api.syncToMemory();

        // Clearing happens only after a successful reply; on a server error the old rows and tip
        // stay as they were.
        UIExtend.CCRemoveAllChildren(conter_);
        if (api.clubList != null && api.clubList.Length != 0)
        {
            load(api.clubList);
        }
        else
        {
            tip_.gameObject.SetActive(true);
        }
    }

    void load(PataChallengersListClubListInfo[] list)
    {
        clubListInfo_ = list;
        tip_.gameObject.SetActive(false);
        warpContent = transform.gameObject.transform.GetComponentInChildren<UIWarpContent>();
        warpContent.onInitializeItem = scheduleonInitializeItems;
        // The list is sized by the club count, and rows are filled on demand through the callback
        // set just above.
        warpContent.Init(clubListInfo_.Length);
    }

    /// <summary>
    /// Called by UIWarpContent for each row it fills; dataIndex 0 is shown as rank 1.
    /// </summary>
    private void scheduleonInitializeItems(GameObject go, int dataIndex)
    {
        go.transform.GetComponent<PataLayInfoCell>().loadData(clubListInfo_[dataIndex], dataIndex + 1);
    }
}
