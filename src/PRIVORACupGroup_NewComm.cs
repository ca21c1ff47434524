/*
 * PRIVORACupGroupBase drives a cup bracket view; the size-named subclasses add nothing and only
 * give each prefab its own type. Awake collects the group items of each panel, skipping panels
 * that have none. Init then fetches the player's group position per round. It marks those items
 * red, adds an effect on the last one while the player is not out, and loads every item with a
 * round number and position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORACupGroup_16 : PRIVORACupGroupBase
{

}

public class PRIVORACupGroup_2 : PRIVORACupGroupBase
{

}

public class PRIVORACupGroup_32 : PRIVORACupGroupBase
{

}

public class PRIVORACupGroup_4 : PRIVORACupGroupBase
{

}

public class PRIVORACupGroup_8 : PRIVORACupGroupBase
{

}

public class PRIVORACupGroupBase : MonoBehaviour
{
    [SerializeField] protected GameObject[] panle;

    List<PRIVORACupGroupItem[]> groupItems;

    int currentRound;

    int matchId;

	private void Awake()
	{
        groupItems = new List<PRIVORACupGroupItem[]>();
        for (int i = 0; i < panle.Length; i++)
        {
            PRIVORACupGroupItem[] items = panle[i].GetComponentsInChildren<PRIVORACupGroupItem>();

            if (items == null || items.Length == 0)
            {
                continue;
            }
            groupItems.Add(items);
        }
    }

    public void Init(int matchId)
    {
        this.matchId = matchId;

        StartCoroutine(iEInit(matchId));
    }

    IEnumerator iEInit(int matchId)
    {
        var sync = new getMyCupGroupWrapper();

        sync.matchId = matchId;

        yield return StartCoroutine(sync.sync());

        if (!sync.hasServerError)
        {
            if (sync.myGroup != null && sync.myGroup.Length != 0)
            {
                // myGroup holds one 1-based slot per round. For example, {3,2} marks
                // groupItems[0][2] and groupItems[1][1], with extra rounds beyond the panel count
                // ignored.
                int length = sync.myGroup.Length <= groupItems.Count ? sync.myGroup.Length : groupItems.Count;
                for (int i = 0; i < length; i++)
                {
                    groupItems[i][sync.myGroup[i] - 1].setRed();
                }

                // The effect is added only when every fetched round fits in the panels and
                // cupMatchSetting.isOut is not 1.
                if (sync.myGroup.Length <= groupItems.Count 
                    && DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.isOut != 1)
                {
                    var trans = groupItems[length - 1][sync.myGroup[length - 1] - 1].transform;
                    CMM.current.ui.showEffect("Prefabs/Effect/CupMatch/", "isMeEffect", trans);
                }
            }

            //最后一轮
            int round = 5;
            // The last panel gets round 5 and earlier panels count down, so four panels load
            // rounds 5, 4, 3, 2. j + 1 passes a 1-based slot.
            for (int i = groupItems.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < groupItems[i].Length; ++j)
                {
                    groupItems[i][j].load(round, j + 1, matchId);
                }

                round--;
            }
        }
    }
}
