/*
 * Loads the super-draw-card club ranking once on Start and shows it in a recycled scroll list.
 * When the list is null or empty it shows tip_ instead, and on a server error neither happens.
 * load keeps the array in superDrawCarInfo_, which the item callback indexes for each row that
 * UIWarpContent creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SuperCardRankBoard : CCMaskBehaviour
{
	[SerializeField]
	protected Transform content;
   

    [SerializeField]
    GameObject tip_;

	private void Start()
	{
		StartCoroutine(loadData());
	}

    SuperDrawCarInfo[] superDrawCarInfo_;
	IEnumerator loadData()
	{
        getSuperDrawCardClubRank instance = new getSuperDrawCardClubRank();

        yield return StartCoroutine(instance.sync());
        if (instance.hasServerError)
        {
            yield break;
        }

        instance.syncToMemory();
        if (instance.rankList != null && instance.rankList.Length > 0)
        {
            load(instance.rankList);
        }
        else {
            tip_.gameObject.SetActive(true);
        }
      
	}

    UIWarpContent warpContent;
	void load(SuperDrawCarInfo[] list)
    {
		superDrawCarInfo_ = list;
        tip_.gameObject.SetActive(false);
		warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();
		warpContent.onInitializeItem = new UIWarpContent.OnInitializeItem(scheduleonInitializeItems);
		warpContent.Init(superDrawCarInfo_.Length);
	}
	void scheduleonInitializeItems(GameObject go, int dataIndex)
	{
		go.transform.GetComponent<SuperCardRankCell>().loadData(superDrawCarInfo_[dataIndex]);
	}
}
